/*
 * Zips each filtered file under a directory tree into the caller's stream, naming entries by their
 * path relative to the root.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.ErrorReporting;

public sealed class ZipFilePackager : IFilePackager
{
    public void PackageFiles(string directoryPath, Func<FileInfo, bool> fileFilter, Stream output)
    {
        Guard.ArgumentNotEmptyOrWhiteSpace(directoryPath, nameof(directoryPath));
        Guard.ArgumentNotNull(output, nameof(output));

        // leaveOpen is true below: disposing the archive completes the zip but keeps output open.
        var dirInfo = new DirectoryInfo(directoryPath);

        using ZipArchive archive = new(output, ZipArchiveMode.Create, true);

        foreach (string fileFullName in GetItemsToPack(dirInfo, fileFilter))
        {
            // Drops the root and one separator: root C:\r and file C:\r\logs\a.txt give
            // logs\a.txt.
            string entryName = fileFullName.Substring(dirInfo.FullName.Length + 1);
            archive.CreateEntryFromFile(fileFullName, entryName, CompressionLevel.Optimal);
        }
    }

    /// <summary>
    /// Yields a directory's matching files, then recurses; the filter only sees files, so every
    /// subdirectory is walked.
    /// </summary>
    private static IEnumerable<string> GetItemsToPack(DirectoryInfo directory, Func<FileInfo, bool> fileFilter)
    {
        foreach (FileInfo file in directory.GetFiles())
        {
            if (fileFilter(file))
            {
                yield return file.FullName;
            }
        }

        foreach (DirectoryInfo subDir in directory.GetDirectories())
        {
            foreach (string subDirectoryItem in GetItemsToPack(subDir, fileFilter))
            {
                yield return subDirectoryItem;
            }
        }
    }
}
