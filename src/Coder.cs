using System;
using System.Text;

/// <summary>
/// Keeps values in memory in a form that a memory scanner does not find as plain text; Decoder
/// reverses Encoder.
/// </summary>
public class Coder
{
    private const byte Key = 0x5A;

    public static string Encoder(string plain)
    {
        byte[] bytes = Encoding.UTF8.GetBytes(plain);
        for (int i = 0; i < bytes.Length; i++)
            bytes[i] ^= Key;
        return Convert.ToBase64String(bytes);
    }

    public static string Decoder(string encoded)
    {
        byte[] bytes = Convert.FromBase64String(encoded);
        for (int i = 0; i < bytes.Length; i++)
            bytes[i] ^= Key;
        return Encoding.UTF8.GetString(bytes);
    }
}
