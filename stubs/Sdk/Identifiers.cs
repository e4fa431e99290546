// Stand-in for the platform SDK's identifiers (Torritix.GalveVex.Sdk.Common.Identifiers), written
// from the library's calls: value records, so two ids with the same value are equal.
namespace Torritix.GalveVex.Sdk.Common.Identifiers
{
    /// <summary>
    /// Identifies a datatype by its Guid.
    /// </summary>
    public sealed record DatatypeId(Guid Value);

    /// <summary>
    /// Identifies the item (device) that a datatype item is about.
    /// </summary>
    public sealed record ItemId(string Value)
    {
        /// <summary>
        /// Stands for every item rather than a specific one.
        /// </summary>
        public static readonly ItemId All = new("*");
    }
}
