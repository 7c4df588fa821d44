/*
 * Writes every file under the app data folder, including subfolders, into a zip archive on a
 * stream the caller supplies. Files with a .pdf extension are skipped. Pack walks the directory
 * tree through the lazy GetItemsToPack iterator and stores each file under its path relative to
 * the root folder.
 */
using QuadeTra.LiveStats.Basketball.Hubs.ApplicationSupport;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;

namespace QuadeTra.LiveStats.Basketball.Infrastructure
{
    public class AppDataToZipPackager : IAppDataPackager
    {
        private readonly string _appDataDir;

        private static readonly string[] _fileExtensionsToExclude = new string[] { ".pdf" };

        public AppDataToZipPackager(string appDataFolder)
        {
            _appDataDir = appDataFolder;
        }

        public void Pack(Stream toStream)
        {
            if (toStream == null)
            {
                throw new InvalidOperationException("Output stream must be specified");
            }

            // The last argument keeps the caller's stream open after the archive is disposed, so
            // the caller still owns it. Disposing the archive here is what completes the zip data
            // on that stream.
            using (var archive = new ZipArchive(toStream, ZipArchiveMode.Create, true))
            {
                var dir = new DirectoryInfo(_appDataDir);

                var fileNames = GetItemsToPack(dir);

                foreach (var file in fileNames)
                {
                    // Strips the root path and one separator: root C:\data and file
                    // C:\data\logs\a.txt give the entry logs\a.txt.
                    var pathInArchive = file.Substring(dir.FullName.Length + 1);

                    archive.CreateEntryFromFile(file, pathInArchive, CompressionLevel.Optimal);
                }
            }
        }

        private IEnumerable<string> GetItemsToPack(DirectoryInfo fromDirectory)
        {
            foreach (var file in fromDirectory.GetFiles())
            {
                // Lower-casing the extension makes the exclusion case-insensitive, so ".PDF" is
                // skipped as well.
                var fileExtension = Path.GetExtension(file.FullName).ToLower(CultureInfo.InvariantCulture);

                if (_fileExtensionsToExclude.All(e => e != fileExtension))
                {
                    yield return file.FullName;
                }
            }
            // A folder's own files are yielded before any files from its subfolders.
            foreach (var subDirectory in fromDirectory.GetDirectories())
            {
                foreach (var file in GetItemsToPack(subDirectory))
                {
                    yield return file;
                }
            }
        }
    }
}
