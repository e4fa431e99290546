/*
 * Checks how CommodityDataCommonFormat.GetCommonType maps a collected disk. Name, Model and
 * Capability fill fixed fields, and the other members become keyed properties with a type name and
 * string values. Partitions become nested properties keyed by their names, and a subcommodity and
 * an empty item id are filled from the arguments and the disk's instance id.
 */
using Torritix.GalveVex.DiagnosticResults;
using Torritix.GalveVex.Metadata;
using Torritix.GalveVex.TelemetryData;

namespace Torritix.GalveVex.Common.Tests
{
    /// <summary>
    /// A collected component in the common format.
    /// </summary>
    public class CommonFormatTests
    {
        /// <summary>
        /// The fan datatype's metadata, whose Fan commodity type the first test expects as the
        /// disk's device type.
        /// </summary>
        private static readonly IDiagnosticDatatypeMetadata Metadata = new FanDiagnosticResult().Metadata;

        private static CollectedDisk Disk() => new()
        {
            Name = "Disk 0",
            Model = "SSD 512",
            Capability = { "TRIM", "SMART" },
            Firmware = "1.0",
            DriveLetters = { "C", "D" },
            Partitions =
            {
                new PhyDiskPartitionInfo { Name = "System", FileSystem = "NTFS", SizeBytes = 100 },
                new PhyDiskPartitionInfo { Name = "Data", FileSystem = "NTFS", SizeBytes = 400 },
            },
            DeviceInstanceID = "SCSI\\DISK0",
        };

        [Fact]
        public void MembersAndPropertiesAreFilled()
        {
            var common = CommodityDataCommonFormat.GetCommonType(Metadata, Disk(), "DISK_0", false);

            Assert.Equal(("Disk 0", "SSD 512", "DISK_0", false, CommodityType.Fan, Metadata.DatatypeId),
                (common.Name, common.Model, common.DeviceItemId, common.IsTestable, common.DeviceType, common.MetadataId));
            Assert.Equal(new[] { "TRIM", "SMART" }, common.Capability);
            Assert.Equal(new[] { "Firmware", "DriveLetters", "Partitions", "DeviceInstanceID" }, common.Properties.Select(p => p.Key));

            var firmware = common.Properties[0];
            // DataType holds the member's full CLR type name.
            Assert.Equal("System.String", firmware.DataType);
            Assert.Equal(new[] { "1.0" }, firmware.Value);
            Assert.Equal(new[] { "C", "D" }, common.Properties[1].Value);

            var partitions = common.Properties[2].Properties;
            Assert.Equal(new[] { "System", "Data" }, partitions.Select(p => p.Key));
            Assert.Equal(new[] { "Name", "FileSystem", "SizeBytes" }, partitions[1].Properties.Select(p => p.Key));
            // SizeBytes 400 becomes the string 400.
            Assert.Equal(new[] { "400" }, partitions[1].Properties[2].Value);
        }

        [Fact]
        public void SubCommodityAndInstanceIdFillTheGaps()
        {
            // An empty item id and no testability argument: the id comes from DeviceInstanceID and
            // IsTestable is true.
            var common = CommodityDataCommonFormat.GetCommonType(Metadata, Disk(), "", subCommodity: CommodityType.Storage);

            Assert.Equal((CommodityType.Storage, "SCSI\\DISK0", true), (common.DeviceType, common.DeviceItemId, common.IsTestable));
        }
    }
}
