using System.IO;
using ProtoBuf;

/// <summary>
/// Turns the protocol's messages into bytes and back with protobuf-net.
/// </summary>
public class ProtobufUtility
{
	public static byte[] SerializeProtobuf<T>(T obj)
	{
		using (MemoryStream stream = new MemoryStream())
		{
			Serializer.Serialize<T>(stream, obj);
			return stream.ToArray();
		}
	}

	/// <summary>
	/// An absent payload (null) reads as an empty message.
	/// </summary>
	public static T DeserializeProtobuf<T>(byte[] bytes)
	{
		using (MemoryStream stream = new MemoryStream(bytes ?? new byte[0]))
		{
			return Serializer.Deserialize<T>(stream);
		}
	}
}
