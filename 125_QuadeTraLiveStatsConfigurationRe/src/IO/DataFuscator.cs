/*
 * Reversibly masks text by XOR-ing each UTF-8 byte with a fixed constant. Applying it twice
 * restores the bytes, since x ^ m ^ m == x, which is why the inverse method simply calls the
 * forward one.
 */
using System.Text;

namespace QuadeTra.LiveStats.Configuration.Remote.IO;

internal static class DataFuscator
{
    private const byte ObfuscationByteMask = 42;

    public static string Obfuscate(string data)
    {
        var dataBytes = Encoding.UTF8.GetBytes(data);

        for (var i = 0; i < dataBytes.Length; i++)
        {
            dataBytes[i] ^= ObfuscationByteMask;
        }

        return Encoding.UTF8.GetString(dataBytes);
    }

    public static string Deobfuscate(string data) => Obfuscate(data);
}
