/*
 * Writes PDF bytes into one configured folder without replacing existing reports. Both write
 * methods create the folder when needed and strip characters not allowed in paths or file names
 * from the report name. They then take the first free name by appending a counter. The full path
 * is returned because it can differ from the requested name.
 */
using System.Linq;

namespace QuadeTra.LiveStats.Reporting
{
    public class ReportFileWriter : IReportFileWriter
    {
        /// <summary>
        /// Set once in the constructor; every file lands directly in this folder.
        /// </summary>
        private readonly string _reportsFolder;

        public ReportFileWriter(string reportsFolder)
        {
            _reportsFolder = reportsFolder;
        }

        public string WriteToFile(byte[] pdfBytes, string reportName)
        {
            // Does nothing when the folder exists, and also creates any missing parent folders.
            Directory.CreateDirectory(_reportsFolder);
            var fullFilePath = GenerateUniqueFileName(_reportsFolder, RemoveInvalidPathChars(reportName));
            using var fileStream = new FileStream(fullFilePath, FileMode.Create);
            fileStream.Write(pdfBytes, 0, pdfBytes.Length);
            return fullFilePath;
        }

        /// <summary>
        /// Follows the same steps as WriteToFile with an asynchronous write; folder creation and
        /// the existence checks stay synchronous.
        /// </summary>
        public async Task<string> WriteToFileAsync(byte[] pdfBytes, string reportName)
        {
            Directory.CreateDirectory(_reportsFolder);
            var fullFilePath = GenerateUniqueFileName(_reportsFolder, RemoveInvalidPathChars(reportName));
            await using var fileStream = new FileStream(fullFilePath, FileMode.Create);
            await fileStream.WriteAsync(pdfBytes, 0, pdfBytes.Length);
            return fullFilePath;
        }

        /// <summary>
        /// Tries the plain name first and then counters from 1 upward, recursing once per taken
        /// name. If "Final.pdf" and "Final (1).pdf" exist, the result is "Final (2).pdf".
        /// </summary>
        private static string GenerateUniqueFileName(string folderName, string reportName, int? counter = null)
        {
            var counterString = counter is null ? string.Empty : $" ({counter})";
            var filePath = Path.Combine(folderName, $"{reportName}{counterString}.pdf");
            return !File.Exists(filePath) ? filePath : GenerateUniqueFileName(folderName, reportName, (counter ?? 0) + 1);
        }

        /// <summary>
        /// Removes every occurrence of each invalid character, so on Windows "Home: Away?" becomes
        /// "Home Away". The two character sets overlap, and removing a character twice is harmless.
        /// A name made only of invalid characters ends up empty, which gives the file name ".pdf".
        /// </summary>
        private static string RemoveInvalidPathChars(string path)
        {
            var invalidChars = Path.GetInvalidPathChars().Concat(Path.GetInvalidFileNameChars());
            
            foreach (var invalidChar in invalidChars)
            {
                path = path.Replace(invalidChar.ToString(), "");
            }

            return path;
        }
    }
}
