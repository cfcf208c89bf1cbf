using System;
using System.Text;

/// <summary>
/// Keeps numbers encoded while they sit in memory: the text's UTF-8 bytes XORed with a key,
/// in base64. Decoder undoes Encoder exactly.
/// </summary>
public class Coder
{
	private static readonly byte[] key = Encoding.ASCII.GetBytes("zuma2048");

	public static string Encoder(string text)
	{
		return Convert.ToBase64String(Xor(Encoding.UTF8.GetBytes(text)));
	}

	public static string Decoder(string code)
	{
		return Encoding.UTF8.GetString(Xor(Convert.FromBase64String(code)));
	}

	private static byte[] Xor(byte[] bytes)
	{
		for (int i = 0; i < bytes.Length; i++)
		{
			bytes[i] ^= key[i % key.Length];
		}
		return bytes;
	}
}
