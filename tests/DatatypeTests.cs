/*
 * Checks that a diagnostic result wrapped in a datatype item can be read back by generic and by
 * runtime type, and that it survives a Json.NET round trip along with its item id and timestamp.
 * Also checks that a diagnostic GUID resolves to a display name, with UNKNOWN for one that is not
 * registered. Finally, metadata validation is made to fail one field at a time, and each expected
 * message shows which check fires first.
 */
using Newtonsoft.Json;
using Torritix.GalveVex.Common.Utilities.Extensions;
using Torritix.GalveVex.Common.Utilities.Helpers;
using Torritix.GalveVex.DiagnosticResults;
using Torritix.GalveVex.Metadata;
using Torritix.GalveVex.Sdk.Common.Identifiers;
using Torritix.GalveVex.Sdk.Exceptions;

namespace Torritix.GalveVex.Common.Tests
{
    /// <summary>
    /// Results carried as datatype items, and the names and metadata of datatypes.
    /// </summary>
    public class DatatypeTests
    {
        [Fact]
        public void ResultIsReadBackFromItsItem()
        {
            var result = new FanDiagnosticResult { ItemId = "FAN_0", ResultKey = "Passed" };
            var timestamp = DateTimeOffset.UtcNow;
            var item = new DiagnosticsDatatypeItem<FanDiagnosticResult>(result, "FAN_0", timestamp);

            Assert.Equal(result, item.Deserialize<FanDiagnosticResult>());
            Assert.Equal(result, item.Deserialize(typeof(FanDiagnosticResult)));

            // The round trip goes through JSON text, so the item id, the timestamp and the wrapped
            // payload must all be restored by Json.NET.
            var copy = JsonConvert.DeserializeObject<DiagnosticsDatatypeItem<FanDiagnosticResult>>(JsonConvert.SerializeObject(item));
            Assert.Equal((new ItemId("FAN_0"), timestamp), (copy.ItemId, copy.Timestamp));
            Assert.Equal(result, copy.Deserialize<FanDiagnosticResult>());

            // An item id of only whitespace is not kept, and the item falls back to ItemId.All.
            Assert.Equal(ItemId.All, new DiagnosticsDatatypeItem<FanDiagnosticResult>(result, " ", timestamp).ItemId);
        }

        [Fact]
        public void DiagnosticTypeIsNamedFromItsId()
        {
            Assert.Equal("FanDiagnosticResult", DiagnosticTypeNameResolver.GetName(FanDiagnosticResult.Id));
            // GetNameAndId formats as "Name (guid)", and an unregistered GUID gets the name
            // UNKNOWN.
            Assert.Equal($"FanDiagnosticResult ({FanDiagnosticResult.Id})", DiagnosticTypeNameResolver.GetNameAndId(FanDiagnosticResult.Id));
            var other = Guid.NewGuid();
            Assert.Equal($"UNKNOWN ({other})", DiagnosticTypeNameResolver.GetNameAndId(other));
        }

        [Fact]
        public void MetadataIsValidatedFieldByField()
        {
            // The cast reaches the concrete setters, and assigning a PluginId lets the first
            // Validate pass; GetDatatypeGuid then gives back the result type's Id.
            var metadata = (DiagnosticDatatypeMetadata)new FanDiagnosticResult().Metadata;
            metadata.PluginId = Guid.NewGuid();
            metadata.Validate();
            Assert.Equal(FanDiagnosticResult.Id, metadata.GetDatatypeGuid());

            // Each step breaks one more field and keeps the earlier breaks, so each message shows
            // which failing check Validate reports first: Name, then DatatypeId, PluginId and
            // Version, ahead of ArgumentType.
            metadata.ArgumentType = typeof(string);
            Assert.Equal("Property ArgumentType was not a valid IDiagnosticArguments class.", Assert.Throws<DtpException>(metadata.Validate).Message);
            // This throw is not matched by message, because the ArgumentType broken in the step
            // before could cause it alone.
            metadata.CommodityType = (CommodityType)99;
            Assert.Throws<DtpException>(metadata.Validate);
            metadata.Version = null;
            Assert.Equal("Property Version was empty for type FanDiagnosticResult.", Assert.Throws<DtpException>(metadata.Validate).Message);
            metadata.PluginId = Guid.Empty;
            Assert.Equal("Property PluginId was empty for type FanDiagnosticResult.", Assert.Throws<DtpException>(metadata.Validate).Message);
            metadata.DatatypeId = null;
            Assert.Equal("Property DatatypeId was empty for type FanDiagnosticResult.", Assert.Throws<DtpException>(metadata.Validate).Message);
            // A whitespace-only Name counts as empty, and unlike the other messages this one
            // carries no type name.
            metadata.Name = " ";
            Assert.Equal("Property Name was empty.", Assert.Throws<DtpException>(metadata.Validate).Message);
        }
    }
}
