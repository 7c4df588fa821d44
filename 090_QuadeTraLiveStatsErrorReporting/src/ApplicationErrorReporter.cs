/*
 * Sends an application error report as two uploads that share one generated name: first a zip of a
 * data directory's files, then a JSON document describing the error. ReportApplicationError builds
 * that name from the current UTC time, to the minute, plus a new GUID, so two reports made in the
 * same minute still get distinct names. The packager writes the zip into an in-memory stream, and
 * the sender receives each stream under a name ending in .zip or .json. The two upload-service
 * interface methods throw NotSupportedException.
 */
using System;
using System.IO;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.ErrorReporting.DataContracts;

namespace QuadeTra.LiveStats.ErrorReporting
{
    [Obsolete("Use 'ErrorReportsService' class")]
    public sealed class ApplicationErrorReporter : IErrorReportsUploadService
    {
        private readonly IFilePackager _filePackager;
        private readonly IFileSender _fileSender;
        /// <summary>
        /// Null members and type names are left out, so fields of the report data that are unset do
        /// not appear in the JSON at all.
        /// </summary>
        private readonly JsonSerializerSettings _jsonSettings = new JsonSerializerSettings
        {
            TypeNameHandling = TypeNameHandling.None,
            NullValueHandling = NullValueHandling.Ignore
        };

        public static string ReportSubject => "Error report";

        private Func<FileInfo, bool> _fileFilter;

        public ApplicationErrorReporter(IFilePackager filePackager, IFileSender fileSender)
        {
            Guard.ArgumentNotNull(filePackager, nameof(filePackager));
            Guard.ArgumentNotNull(fileSender, nameof(fileSender));

            _filePackager = filePackager;
            _fileSender = fileSender;
            // The default filter comes from FileFilterFactory with the extensions .pdf and .zip;
            // SetFileFilter replaces it for any later report.
            _fileFilter = FileFilterFactory.ExcludingFileExtensions(".pdf", ".zip");
        }
        public void SetFileFilter(Func<FileInfo, bool> filter) => _fileFilter = filter;

        public Task UploadErrorReportAsync(string fixtureId, ErrorReportData reportData, string errorReportDirectory, Guid correlationId)
        {
            throw new NotSupportedException();
        }

        public void CancelErrorReportUploading(string fixtureId, Guid correlationId)
        {
            throw new NotSupportedException();
        }

        public async Task ReportApplicationError(ErrorReportData reportData, string storagePath)
        {
            // Format is yyyy-MM-dd_HH_mm, then an underscore and the GUID; the zip and the JSON
            // file differ only by their extension.
            var reportName = $"{DateTime.UtcNow:yyyy-MM-dd_HH_mm}_{Guid.NewGuid()}";

            // The package is sent before the JSON report, so if the package upload throws, no
            // report file is sent.
            await SendApplicationDataPackage(reportName, storagePath);
            await SendReportFile(reportName, reportData);
        }

        private async Task SendReportFile(string reportName, ErrorReportData reportData)
        {
            var report = CreateErrorReport(reportData);
            var json = JsonConvert.SerializeObject(report, _jsonSettings);

            var reportFileName = reportName + ".json";
            using (var reportStream = new MemoryStream(Encoding.UTF8.GetBytes(json)))
            {
                await _fileSender.SendFile(reportFileName, reportStream);
            }
        }

        private async Task SendApplicationDataPackage(string reportName, string dataDirectory)
        {
            var zipFileName = reportName + ".zip";
            using (var outputStream = new MemoryStream())
            {
                _filePackager.PackageFiles(dataDirectory, _fileFilter, outputStream);
                await _fileSender.SendFile(zipFileName, outputStream);
            }
        }

        /// <summary>
        /// Subject is always the fixed "Error report" text, Body takes the user's error text, and
        /// the whole data object is attached as well.
        /// </summary>
        public static ErrorReport CreateErrorReport(ErrorReportData errorReportData)
        {
            var report = new ErrorReport
            {
                Subject = ReportSubject,
                Body = errorReportData.UserErrorText,
                Data = errorReportData
            };

            return report;
        }
    }
}
