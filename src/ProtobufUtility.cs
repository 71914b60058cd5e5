/*
 * Converts objects to and from protobuf byte arrays using protobuf-net's Serializer over an
 * in-memory stream. SerializeProtoBuf returns the stream's whole contents, and DeserializeProtobuf
 * reads an entire buffer into a new T. The private helpers only forward to Serializer.
 */
using System.IO;
using ProtoBuf;

public class ProtobufUtility
{
    public static byte[] SerializeProtoBuf<T>(T obj)
    {
        using (var memoryStream = new MemoryStream())
        {
            try
            {
                Serialize(memoryStream, obj);
                return memoryStream.ToArray();
            }
            finally
            {
                memoryStream.Close();
            }
        }
    }

    public static T DeserializeProtobuf<T>(byte[] buffer) where T : class
    {
        using (var memoryStream = new MemoryStream(buffer))
        {
            try
            {
                return Deserialize<T>(memoryStream);
            }
            finally
            {
                memoryStream.Close();
            }
        }
    }

    static void Serialize<T>(Stream outputStream, T obj)
    {
        Serializer.Serialize(outputStream, obj);
    }

    static T Deserialize<T>(Stream inputStream)
    {
        return Serializer.Deserialize<T>(inputStream);
    }
}
