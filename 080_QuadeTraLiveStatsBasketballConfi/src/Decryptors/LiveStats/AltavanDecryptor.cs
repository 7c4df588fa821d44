/*
 * Holds the Altavan league's LiveStats ciphertexts and decrypts them through Decryptor. Index 1
 * has one ciphertext for every environment. Index 2 has a separate ciphertext per environment,
 * reached by the environment overload through one private helper each. Any other index, or an
 * environment other than Test, Uat and Production, throws ArgumentOutOfRangeException.
 */
namespace QuadeTra.LiveStats.Basketball.Configuration.Decryptors.LiveStats;
using System;
using System.Diagnostics.CodeAnalysis;
using QuadeTra.LiveStats.Configuration.Environments;

[ExcludeFromCodeCoverage]
internal static class AltavanDecryptor
{
    internal static string Decrypt(int index)
    {
        return index switch
        {
            1 => Decryptors.Decryptor.Decrypt([
                70, 141, 254, 238, 151, 232, 32, 33, 253, 189, 54, 15, 6, 197, 187, 96 
            ]),
            _ => throw new ArgumentOutOfRangeException(nameof(index))
        };
    }

    /// <summary>
    /// The environment only picks a table, and the index is checked inside it, so (Test, 1) throws
    /// from DecryptTest.
    /// </summary>
    internal static string Decrypt(int index, EnvironmentType environmentType)
    {
        return environmentType switch
        {
            EnvironmentType.Test => DecryptTest(index),
            EnvironmentType.Uat => DecryptUat(index),
            EnvironmentType.Production => DecryptProd(index),
            _ => throw new ArgumentOutOfRangeException(nameof(environmentType), environmentType, null)
        };
    }

    private static string DecryptTest(int index)
    {
        return index switch
        {
            2 => Decryptor.Decrypt([
                138, 239, 123, 146, 24, 50, 97, 227, 57, 105, 182, 225, 251, 172, 30, 91, 81, 183, 218, 75, 68, 78,
                181, 249, 9, 202, 140, 211, 181, 7, 25, 238, 1, 37, 248, 154, 130, 198, 15, 117, 96, 52, 72, 41, 70,
                234, 29, 240
            ]),
            _ => throw new ArgumentOutOfRangeException(nameof(index))
        };
    }

    private static string DecryptUat(int index)
    {
        return index switch
        {
            2 => Decryptor.Decrypt([
                56, 48, 184, 214, 217, 197, 102, 44, 147, 15, 146, 97, 56, 144, 198, 22, 127, 158, 115, 216, 105, 203,
                167, 104, 248, 159, 232, 238, 22, 237, 72, 25, 250, 8, 53, 53, 239, 36, 126, 75, 135, 139, 138, 132,
                71, 62, 159, 182
            ]),
            _ => throw new ArgumentOutOfRangeException(nameof(index))
        };
    }

    private static string DecryptProd(int index)
    {
        return index switch
        {
            2 => Decryptor.Decrypt([
                22, 34, 99, 62, 45, 81, 63, 7, 66, 206, 175, 192, 175, 187, 106, 171, 120, 171, 246, 22, 161, 159, 211,
                141, 183, 98, 0, 10, 177, 198, 207, 11, 100, 255, 225, 41, 90, 244, 168, 159, 8, 166, 166, 31, 213, 6,
                175, 62
            ]),
            _ => throw new ArgumentOutOfRangeException(nameof(index))
        };
    }
}
