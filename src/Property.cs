/*
 * A named node holding string values and child nodes. Both lists start empty, never null.
 */
namespace Torritix.GalveVex.Common
{
    using System.Collections.Generic;

    public class Property
    {
        public string Key { get; set; }

        public string DataType { get; set; }

        public List<string> Value { get; set; }

        public List<Property> Properties { get; set; }

        public Property(string key)
        {
            this.Key = key;
            this.Value = new List<string>();
            this.Properties = new List<Property>();
        }
    }
}
