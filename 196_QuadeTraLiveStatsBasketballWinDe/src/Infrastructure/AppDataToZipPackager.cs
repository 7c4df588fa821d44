/*
 * Writes every file under an application data folder into a zip archive on a caller-supplied
 * stream, skipping files whose extension is in the exclusion list. Pack walks the tree lazily
 * through GetItemsToPack and stores each file under its path relative to the root folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using QuadeTra.LiveStats.Basketball.Hubs.ApplicationSupport;

namespace QuadeTra.LiveStats.Basketball.WinDesktop.Infrastructure
{
    public class AppDataToZipPackager : IAppDataPackager
    {
        private static readonly string[] FileExtensionsToExclude = {".pdf"};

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

            // The final true leaves the caller's stream open after the archive is disposed, so the
            // caller can still rewind or upload it.
            using (var zipArchive = new ZipArchive(toStream, ZipArchiveMode.Create, true))
            {
                var dir = new DirectoryInfo(appDataDir);
                foreach (var item in GetItemsToPack(dir))
                {
                    // Strips the root folder and its separator: with root C:\Data and file
                    // C:\Data\logs\a.txt the entry name is logs\a.txt.
                    var relativePath = item.Substring(dir.FullName.Length + 1);
                    zipArchive.CreateEntryFromFile(item, relativePath, CompressionLevel.Optimal);
                }
            }
        }

        private IEnumerable<string> GetItemsToPack(DirectoryInfo fromDirectory)
        {
            foreach (var file in fromDirectory.GetFiles())
            {
                // Lowercased so .PDF and .Pdf are excluded as well as .pdf.
                var fileExtension = Path.GetExtension(file.FullName).ToLower();
                if (FileExtensionsToExclude.All(e => e != fileExtension))
                {
                    yield return file.FullName;
                }
            }

            // A folder's own files are yielded before its subfolders are visited, depth first.
            foreach (var subDir in fromDirectory.GetDirectories())
            {
                foreach (var file in GetItemsToPack(subDir))
                {
                    yield return file;
                }
            }
        }
    }
}
