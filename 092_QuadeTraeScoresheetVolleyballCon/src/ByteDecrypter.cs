using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using QuadeTra.LiveStats.Configuration.Environments;

namespace QuadeTra.eScoresheet.Volleyball.Configuration;

/// <summary>
/// Static class that provides the ability to decrypt secret keys from encrypted byte arrays.
/// </summary>
[ExcludeFromCodeCoverage]
public static class ByteDecrypter
{
    /// <summary>
    /// Decrypt a secret key using the arguments provided.
    /// </summary>
    /// <param name="key">Key Type used to identify the required key for decrypting.</param>
    /// <param name="environmentType">Environment Type used to identify the required key for decrypting.</param>
    /// <returns>The decrypted secret key.</returns>
    /// <exception cref="ArgumentOutOfRangeException">Thrown if an unsupported environment type is provided.</exception>
    public static string Decrypt(Key key, EnvironmentType environmentType) => environmentType switch
    {
        EnvironmentType.Test => DecryptTest(key),
        EnvironmentType.Uat => DecryptUat(key),
        EnvironmentType.Production => DecryptProd(key),
        _ => throw new ArgumentOutOfRangeException(nameof(environmentType), environmentType, null)
    };

    /// <summary>
    /// Decrypt a secret key using the key provided.
    /// </summary>
    /// <param name="key">Key Type used to identify the required key for decrypting.</param>
    /// <returns>The decrypted secret key.</returns>
    /// <exception cref="ArgumentOutOfRangeException">Thrown if an unsupported key is provided.</exception>
    public static string Decrypt(Key key) => key switch
    {
        Key.LocalStore => Decrypt(new byte[]
        {
            0x3e, 0x38, 0x74, 0x9b,
            0xa4, 0xf8, 0xb3, 0x42,
            0xff, 0xba, 0x86, 0xca,
            0x37, 0x8e, 0x25, 0x87
        }),
        _ => throw new ArgumentOutOfRangeException(nameof(key))
    };

    /// <summary>
    /// Each environment has its own encrypted value for the same Key. Any Key with no entry for an
    /// environment throws ArgumentOutOfRangeException.
    /// </summary>
    private static string DecryptTest(Key key) => key switch
    {
        Key.Webapi => Decrypt(new byte[]
        {
            0x8c, 0xda, 0xa, 0x25,
            0xc6, 0x8e, 0xd0, 0x13,
            0x1e, 0x9c, 0x3c, 0x4c,
            0xc7, 0x1e, 0x9d, 0xf5,
            0x90, 0x56, 0x43, 0x3a,
            0xa, 0xad, 0xd7, 0xad,
            0x64, 0xe3, 0x7d, 0xe2,
            0x87, 0xdd, 0xe5, 0x56,
            0x18, 0x3d, 0xf6, 0x11,
            0x89, 0xa, 0x12, 0x98,
            0xbb, 0x30, 0xb7, 0x6c,
            0x16, 0x71, 0xe2, 0xd2
        }),
        _ => throw new ArgumentOutOfRangeException(nameof(key))
    };


    private static string DecryptUat(Key key) => key switch
    {
        Key.Webapi => Decrypt(new byte[]
        {
            0x96, 0x1, 0xbd, 0x22,
            0x25, 0x8e, 0x75, 0xfe,
            0xae, 0xea, 0x22, 0x98,
            0x9b, 0xe9, 0x45, 0xea,
            0xd3, 0x72, 0x9a, 0xec,
            0x59, 0xe7, 0xb1, 0xb3,
            0x1b, 0xdd, 0xde, 0x56,
            0xfd, 0x41, 0x15, 0xd7,
            0x62, 0x7, 0xa9, 0xbc,
            0x80, 0xc, 0x51, 0x75,
            0x74, 0xcd, 0x71, 0xa3,
            0xd0, 0x6a, 0x3, 0x3e
        }),
        _ => throw new ArgumentOutOfRangeException(nameof(key))
    };

    private static string DecryptProd(Key key) => key switch
    {
        Key.Webapi => Decrypt(new byte[]
        {
            0x78, 0xec, 0xc, 0x8f,
            0xc6, 0x51, 0xb2, 0xb7,
            0x5c, 0x10, 0x4, 0xd4,
            0xfa, 0xc0, 0xe8, 0xdb,
            0x99, 0x8a, 0x56, 0x62,
            0xea, 0xe, 0x77, 0x2c,
            0x2c, 0x42, 0x34, 0xaa,
            0x2b, 0xc, 0x2, 0x34,
            0xf7, 0x88, 0x80, 0x85,
            0x1, 0xa2, 0x5f, 0x76,
            0x32, 0x5b, 0x7, 0x17,
            0x77, 0x5, 0x56, 0x5e
        }),
        _ => throw new ArgumentOutOfRangeException(nameof(key))
    };


    private static string Decrypt(byte[] bytes)
    {
        // The key is 32 UTF-8 bytes, which selects AES-256, and the IV is the 16 bytes that the
        // AES block size requires. Changing either string's length makes CreateDecryptor throw.
        byte[] key = Encoding.UTF8.GetBytes("REPLACE_ME_WITH_32_BYTE_AES_KEY!");
        byte[] iv = Encoding.UTF8.GetBytes("REPLACE_ME_IV_16");

        // The Aes defaults apply here: CBC mode with PKCS7 padding. Input that is not a multiple
        // of 16 bytes, or that has bad padding, throws CryptographicException while reading.
        using var aesAlg = Aes.Create();
        ICryptoTransform dec = aesAlg.CreateDecryptor(key, iv);

        using var ms = new MemoryStream(bytes);
        using var cs = new CryptoStream(ms, dec, CryptoStreamMode.Read);
        // The decrypted bytes are read as UTF-8 text, so every stored value must have been UTF-8
        // text before encryption.
        using var sr = new StreamReader(cs);

        return sr.ReadToEnd();
    }
}
