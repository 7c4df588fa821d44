/*
 * Computes a SHA-256 hex digest of a file's bytes through IFileSystem, which lets callers detect
 * whether the remote configuration file changed.
 */
using System.Security.Cryptography;
using QuadeTra.LiveStats.Configuration.Remote.IO;

namespace QuadeTra.LiveStats.Configuration.Remote.Extensions;

internal static class FileSystemExtensions
{
    public static string CalculateFileChecksum(this IFileSystem fileSystem, string path)
    {
        // A missing file hashes to an empty string, which never equals a real 64-character digest.
        if (!fileSystem.DoesFileExist(path))
        {
            return string.Empty;
        }

        using var stream = fileSystem.OpenFile(path, FileMode.Open, FileAccess.Read);
        return CalculateChecksum(stream);
    }

    private static string CalculateChecksum(Stream stream)
    {
        using var sha = SHA256.Create();
        return Convert.ToHexString(sha.ComputeHash(stream));
    }
}
