namespace Torritix.GalveVex.Common.PluginInterfaces
{
    using Torritix.GalveVex.Sdk.Common.PluginInterfaces;

    /// <summary>
    /// A datatype item that a diagnostic yields as its result.
    /// </summary>
    public interface IDiagnosticsDatatypeItem : IDatatypeItem
    {
    }
}
