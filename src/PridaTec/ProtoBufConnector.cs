/*
 * Static wrappers around protobuf-net's Serializer that read an object of a runtime type from a
 * stream and write an IExtensible message into a new stream.
 */
using System;
using System.IO;
using ProtoBuf;

namespace PridaTec
{
    public class ProtoBufConnector
    {
        public static object Deserialize(Stream source, Type type)
        {
            return Serializer.Deserialize(type, source);
        }

        public static MemoryStream Serialize<T>(T protoObj) where T : IExtensible
        {
            MemoryStream tmpMemoryStream = new MemoryStream();
            // A null message yields an empty stream. After writing, the stream's position is at
            // its end.
            if (protoObj != null)
                Serializer.Serialize<T>(tmpMemoryStream, protoObj);
            return tmpMemoryStream;
        }

    }
}
