// Stand-in for the platform SDK's datatype items (Torritix.GalveVex.Sdk.Common and its
// PluginInterfaces), written from the library's calls: an item carries one protobuf message as
// its serialized bytes, with the item id and timestamp it was given; public setters let
// Newtonsoft JSON read an item back.
using Google.Protobuf;
using Torritix.GalveVex.Sdk.Common.Identifiers;

namespace Torritix.GalveVex.Sdk.Common.PluginInterfaces
{
    public interface IDatatypeItem
    {
        /// <summary>
        /// The protobuf bytes of the item's message.
        /// </summary>
        byte[] SerializedBlob { get; }
    }
}

namespace Torritix.GalveVex.Sdk.Common
{
    using Torritix.GalveVex.Sdk.Common.PluginInterfaces;

    public class DatatypeItem : IDatatypeItem
    {
        public byte[] SerializedBlob { get; set; }

        public ItemId ItemId { get; set; }

        public DateTimeOffset Timestamp { get; set; }
    }

    public class DatatypeItem<T> : DatatypeItem
        where T : class, IMessage<T>, new()
    {
        public DatatypeItem(T value, ItemId itemId, DateTimeOffset timestamp)
        {
            SerializedBlob = value.ToByteArray();
            ItemId = itemId;
            Timestamp = timestamp;
        }

        /// <summary>
        /// For JSON deserialization, which sets the properties after construction.
        /// </summary>
        protected DatatypeItem()
        {
        }
    }
}
