/*
 * Datatype items marked as diagnostics. The generic form maps a null, empty or whitespace item id
 * to ItemId.All.
 */
namespace Torritix.GalveVex.Common
{
    using Torritix.GalveVex.Common.PluginInterfaces;
    using Torritix.GalveVex.Sdk.Common;
    using Torritix.GalveVex.Sdk.Common.Identifiers;
    using Newtonsoft.Json;
    using System;

    public class DiagnosticsDatatypeItem<T> : DatatypeItem<T>, IDiagnosticsDatatypeItem
        where T : class, Google.Protobuf.IMessage<T>, new()
    {
        public DiagnosticsDatatypeItem(T value, string itemId, DateTimeOffset timestamp)
            : base(value, String.IsNullOrWhiteSpace(itemId) ? ItemId.All : new ItemId(itemId), timestamp)
        {
        }

        /// <summary>
        /// Parameterless constructor used by Newtonsoft.Json when it rebuilds the item, so JSON
        /// data can be read back.
        /// </summary>
        [JsonConstructor]
        private DiagnosticsDatatypeItem()
        {
        }
    }

    public class DiagnosticsDatatypeItem : DatatypeItem, IDiagnosticsDatatypeItem
    {
        public DiagnosticsDatatypeItem()
        {
        }
    }
}
