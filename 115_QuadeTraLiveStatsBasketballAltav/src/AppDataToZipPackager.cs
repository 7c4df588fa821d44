/*
 * Packs every file under an app data folder, including all subfolders, into a zip archive written
 * to a stream the caller supplies, skipping PDF files. Pack opens the archive and names each entry
 * by its path relative to the root folder. GetItemsToPack lazily yields full paths, first the
 * files of a folder and then each subfolder in turn.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using QuadeTra.LiveStats.Basketball.Altavel.DataTransfer;

namespace QuadeTra.LiveStats.Basketball.Altavel.WinDesktopApp
{
    public class AppDataToZipPackager : IAppDataPackager
    {
        /// <summary>
        /// Extensions are compared after lowercasing, so ".PDF" is excluded as well as ".pdf".
        /// </summary>
        private static readonly string[] FileExtensionsToExclude = new[] {".pdf",};

        private readonly string appDataDir;

        public AppDataToZipPackager(string appDataFolder)
        {
            appDataDir = appDataFolder;
        }

        public void Pack(Stream toStream)
        {
            if (toStream == null)
            {
                throw new InvalidOperationException("Output stream must be specified");
            }

            // The leaveOpen argument is true, so the caller's stream stays usable after the
            // archive is disposed and its closing records are written.
            using (var zipArchive = new ZipArchive(toStream, ZipArchiveMode.Create, true))
            {
                var appDataDirInfo = new DirectoryInfo(appDataDir);
                foreach (var fileToPack in GetItemsToPack(appDataDirInfo))
                {
                    // Cuts the root path and one separator, so root "C:\data" and file
                    // "C:\data\logs\a.txt" give the entry "logs\a.txt".
                    var entryPath = fileToPack.Substring(appDataDirInfo.FullName.Length + 1);
                    zipArchive.CreateEntryFromFile(fileToPack, entryPath, CompressionLevel.Optimal);
                }
            }
        }

        private IEnumerable<string> GetItemsToPack(DirectoryInfo fromDirectory)
        {
            foreach (var file in fromDirectory.GetFiles())
            {
                var fileExtension = Path.GetExtension(file.FullName).ToLower();
                if (FileExtensionsToExclude.All(e => e != fileExtension))
                {
                    yield return file.FullName;
                }
            }

            // Recursion goes one level per call, so subfolders are packed after the files of their
            // parent.
            foreach (var nestedDir in fromDirectory.GetDirectories())
            {
                foreach (var itemToPack in GetItemsToPack(nestedDir))
                {
                    yield return itemToPack;
                }
            }
        }
    }
}
