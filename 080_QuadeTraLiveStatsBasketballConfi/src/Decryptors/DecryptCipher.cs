/*
 * Picks the class that holds a stored encrypted string, using the application type, the league
 * and, for one overload, the environment. That class passes its byte array to Decryptor, which
 * returns the plain text. The index-only overload decrypts its own two entries directly. Nothing
 * is cached, so every call decrypts again.
 */
namespace QuadeTra.LiveStats.Basketball.Configuration.Decryptors;

using System.Diagnostics.CodeAnalysis;
using QuadeTra.LiveStats.Configuration.Application;
using QuadeTra.LiveStats.Configuration.Environments;
using LiveStats;

[ExcludeFromCodeCoverage]
public static class DecryptCipher
{
    /// <summary>
    /// Only index 2 succeeds, because the per-environment tables hold no other index. Any pair not
    /// listed throws ArgumentOutOfRangeException naming applicationType, for example Scoresheet
    /// with Altavan, or any application with Altavel.
    /// </summary>
    public static string Decrypt(int index, ApplicationType applicationType, League league,
        EnvironmentType environmentType)
    {
        return applicationType switch
        {
            ApplicationType.LiveStats when league == League.Fiba => FibaDecryptor.Decrypt(index, environmentType),
            ApplicationType.LiveStats when league == League.Altavan => AltavanDecryptor.Decrypt(index, environmentType),
            ApplicationType.Scoresheet when league == League.Fiba => Scoresheet.FibaDecryptor.Decrypt(index, environmentType),
            _ => throw new ArgumentOutOfRangeException(nameof(applicationType), applicationType, null)
        };
    }

    /// <summary>
    /// Indexes 14 and 15 do not depend on application, league or environment. Any other index
    /// throws.
    /// </summary>
    public static string Decrypt(int index)
    {
        return index switch
        {
            14 => Decryptor.Decrypt([70, 93, 192, 108, 32, 194, 7, 67, 151, 63, 48, 76, 243, 139, 4, 243, 28, 192, 195, 140, 231, 46, 98, 31, 15, 134, 135, 51, 81, 204, 86, 195]),
            15 => Decryptor.Decrypt([134, 238, 47, 178, 29, 250, 56, 6, 129, 136, 24, 54, 54, 243, 241, 166, 175, 140, 155, 157, 28, 95, 236, 243, 203, 114, 253, 72, 34, 167, 243, 148, 113, 90, 107, 149, 203, 246, 74, 51, 231, 98, 7, 127, 183, 47, 204, 157]),
            _ => throw new ArgumentOutOfRangeException(nameof(index))
        };
    }
    
    /// <summary>
    /// Only index 1 succeeds, because the tables reached here hold no other index. The routing
    /// matches the environment overload, so Altavel still has no route.
    /// </summary>
    public static string Decrypt(int index, ApplicationType applicationType, League league)
    {
        return applicationType switch
        {
            ApplicationType.LiveStats when league == League.Fiba => LiveStats.FibaDecryptor.Decrypt(index),
            ApplicationType.LiveStats when league == League.Altavan => LiveStats.AltavanDecryptor.Decrypt(index),
            ApplicationType.Scoresheet when league == League.Fiba => Scoresheet.FibaDecryptor.Decrypt(index),
            _ => throw new ArgumentOutOfRangeException(nameof(applicationType), applicationType, null)
        };
    }
}
