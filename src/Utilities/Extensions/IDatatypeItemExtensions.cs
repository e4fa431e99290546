using Torritix.GalveVex.Sdk.Common.PluginInterfaces;
using Torritix.GalveVex.Sdk.Logger;
using Google.Protobuf;

namespace Torritix.GalveVex.Common.Utilities.Extensions
{
    /// <summary>
    /// <para>Extension methods that may be useful for deserializing <see cref="IDatatypeItem"></see>s.</para>
    /// <para>Typical use will look something like the following:</para>
    /// <code>
    ///    // using Torritix.GalveVex.Common.Utilities.Extensions;
    ///
    ///    // Getting the protobuf type
    ///    var type = typeof(Torritix.GalveVex.Datatype.Diagnostic.Vzm.Diagnostics.V1.TestResult);
    ///    IDatatypeItem item = RetrieveItemFromSomewhere( .. );
    ///    
    ///    // Pick one:
    ///    // As a simple class
    ///    IMessage result1 =  item.Deserialize(type);
    ///    
    ///    // Directly to a class
    ///    Torritix.GalveVex.Datatype.Diagnostic.Vzm.Diagnostics.V1.TestResult result2 =  item.Deserialize<TestResult>();
    /// </code>
    /// </summary>
    public static class IDatatypeItemExtensions
    {
        /// <summary>
        /// Deserializes the Protocol Buffer blob from an <see cref="IDatatypeItem">item</see> to a class of
        /// <paramref name="datatypeType">type</paramref>.
        /// </summary>
        /// <param name="item">The item being deserialized.</param>
        /// <param name="datatypeType">The type of the Protocol Buffer class.</param>
        /// <returns>The deserialized Protocol Buffer class.</returns>
        public static IMessage Deserialize(this IDatatypeItem item, Type datatypeType)
        {
            // Builds a throwaway instance only to reach its descriptor's parser; datatypeType must
            // have a parameterless constructor and implement IMessage, or the cast yields null and
            // the call throws.
            return (Activator.CreateInstance(datatypeType) as IMessage).Descriptor.Parser.ParseFrom(item.SerializedBlob);
        }

        /// <summary>
        /// Deserializes the Protocol Buffer blob from an <see cref="IDatatypeItem">item</see> to a class of type
        /// <typeparamref name="T"/>.
        /// </summary>
        /// <typeparam name="T">The type of the Protocol Buffer class.</typeparam>
        /// <param name="item">The item being deserialized.</param>
        /// <returns>The deserialized Protocol Buffer class.</returns>
        public static T Deserialize<T>(this IDatatypeItem item)
            where T : class, IMessage<T>, new()
        {
            // The parser's factory creates a fresh T per parse; malformed blobs make ParseFrom
            // throw rather than return null.
            return new MessageParser<T>(() => new T()).ParseFrom(item.SerializedBlob);
        }
    }
}
