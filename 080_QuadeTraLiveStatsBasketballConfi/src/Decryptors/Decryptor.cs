/*
 * Turns a ciphertext into a string using AES with a 32-byte key, which means AES-256, and a
 * 16-byte IV, under the platform's default CBC mode and PKCS7 padding.
 */
using System.Diagnostics.CodeAnalysis;
using System.Security.Cryptography;

namespace QuadeTra.LiveStats.Basketball.Configuration.Decryptors;

[ExcludeFromCodeCoverage]
public static class Decryptor
{
    internal static string Decrypt(byte[] bytes)
    {
        var key = new byte[32];
        var iv = new byte[16];

        using var aes = Aes.Create();
        var decryptor = aes.CreateDecryptor(key, iv);
        using var ms = new MemoryStream(bytes);
        using var cs = new CryptoStream(ms, decryptor, CryptoStreamMode.Read);
        using var sr = new StreamReader(cs);

        // Decryption runs as ReadToEnd pulls bytes through the CryptoStream, so a padding error
        // surfaces here.
        return sr.ReadToEnd();
    }
    
}
