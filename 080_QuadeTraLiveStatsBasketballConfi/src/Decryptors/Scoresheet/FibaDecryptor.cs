/*
 * Holds the Fiba league's Scoresheet ciphertexts, the only Scoresheet set that DecryptCipher
 * routes to, and decrypts them through Decryptor. Index 1 does not depend on the environment.
 * Index 2 is chosen per environment by a private helper for Test, Uat or Production. Every other
 * index or environment throws ArgumentOutOfRangeException.
 */
namespace QuadeTra.LiveStats.Basketball.Configuration.Decryptors.Scoresheet;
using System;
using System.Diagnostics.CodeAnalysis;
using QuadeTra.LiveStats.Configuration.Environments;

[ExcludeFromCodeCoverage]
internal static class FibaDecryptor
{
    internal static string Decrypt(int index)
    {
        return index switch
        {
            1 => Decryptors.Decryptor.Decrypt([
                7, 249, 85, 128, 86, 54, 160, 122, 244, 36, 150, 79, 160, 245, 156, 161
            ]),
            _ => throw new ArgumentOutOfRangeException(nameof(index))
        };
    }

    /// <summary>
    /// Dispatch happens only on the environment, and the index is validated afterwards in the
    /// chosen helper. For example, (2, Uat) reaches DecryptUat and returns its entry.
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
            2 => Decryptors.Decryptor.Decrypt([
                185, 190, 57, 186, 226, 55, 47, 172, 18, 202, 250, 58, 107, 57, 242, 1, 95, 121, 42, 93, 41, 23, 65, 6,
                85, 111, 233, 215, 102, 34, 123, 85, 177, 17, 218, 19, 30, 128, 164, 59, 200, 163, 193, 178, 45, 198,
                168, 224
            ]),
            _ => throw new ArgumentOutOfRangeException(nameof(index))
        };
    }

    private static string DecryptUat(int index)
    {
        return index switch
        {
            2 => Decryptors.Decryptor.Decrypt([
                165, 192, 132, 119, 235, 112, 225, 224, 225, 96, 228, 80, 2, 140, 47, 110, 191, 90, 105, 250, 220, 253,
                88, 111, 113, 189, 241, 16, 73, 89, 69, 112, 154, 255, 216, 188, 115, 36, 93, 91, 82, 253, 171, 125,
                208, 89, 134, 121
            ]),
            _ => throw new ArgumentOutOfRangeException(nameof(index))
        };
    }

    private static string DecryptProd(int index)
    {
        // Only index 2 exists here too, so production can decrypt just this entry.
        return index switch
        {
            2 => Decryptors.Decryptor.Decrypt([
                53, 31, 154, 113, 247, 113, 170, 112, 234, 53, 80, 84, 25, 220, 122, 213, 217, 20, 142, 11, 169, 44,
                207, 203, 209, 70, 221, 118, 233, 137, 141, 36, 63, 106, 166, 111, 204, 128, 103, 86, 10, 46, 251, 8,
                42, 129, 231, 220
            ]),
            _ => throw new ArgumentOutOfRangeException(nameof(index))
        };
    }
}
