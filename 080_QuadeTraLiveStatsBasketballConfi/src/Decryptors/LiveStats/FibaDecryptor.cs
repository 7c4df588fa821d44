/*
 * Holds the Fiba league's LiveStats ciphertexts and decrypts them through Decryptor. The
 * environment-free overload serves index 1 only. The environment overload picks the Test, Uat or
 * Production helper, and each helper serves index 2 only. An unknown index or environment throws
 * ArgumentOutOfRangeException, so a caller must pair the overload with the right index.
 */
namespace QuadeTra.LiveStats.Basketball.Configuration.Decryptors.LiveStats;
using System;
using System.Diagnostics.CodeAnalysis;
using QuadeTra.LiveStats.Configuration.Environments;

[ExcludeFromCodeCoverage]
internal static class FibaDecryptor
{
    /// <summary>
    /// The index is not checked until the chosen helper runs. For example, (1, Production) reaches
    /// DecryptProd and throws there.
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
    
    private static string DecryptTest(int index)
    {
        return index switch
        {
            2 => Decryptor.Decrypt([
                144, 125, 180, 234, 78, 242, 232, 178, 151, 156, 95, 225, 3, 89, 164, 226, 184, 183, 244, 25, 27, 247,
                106, 100, 9, 0, 244, 195, 40, 200, 5, 121, 164, 42, 55, 193, 22, 39, 129, 182, 138, 65, 58, 194, 16,
                167, 143, 220
            ]),
            _ => throw new ArgumentOutOfRangeException(nameof(index))
        };
    }

    private static string DecryptUat(int index)
    {
        return index switch
        {
            2 => Decryptor.Decrypt([
                194, 232, 54, 254, 151, 51, 129, 9, 40, 177, 159, 182, 50, 29, 192, 53, 199, 9, 34, 92, 226, 111, 62,
                30, 197, 126, 155, 54, 71, 131, 244, 76, 2, 241, 25, 59, 220, 91, 190, 87, 183, 194, 199, 144, 36,
                186, 42, 131
            ]),
            _ => throw new ArgumentOutOfRangeException(nameof(index))
        };
    }

    private static string DecryptProd(int index)
    {
        return index switch
        {
            2 => Decryptor.Decrypt([
                250, 38, 67, 150, 0, 96, 226, 33, 207, 221, 46, 131, 215, 221, 179, 233, 92, 208, 136, 142, 220, 109,
                108, 151, 165, 247, 168, 233, 117, 41, 68, 120, 153, 223, 63, 75, 251, 227, 126, 34, 167, 214, 37, 20,
                87, 124, 248, 230
            ]),
            _ => throw new ArgumentOutOfRangeException(nameof(index))
        };
    }
    
}
