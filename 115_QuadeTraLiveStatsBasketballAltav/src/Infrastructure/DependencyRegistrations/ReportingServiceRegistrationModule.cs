/*
 * Registers the reporting services and a private writer that saves generated PDF reports to disk.
 * The report configuration service, the writer, the print manager and the PDF tool provider are
 * singletons. The reports manager gets one instance per lifetime scope. The writer puts each PDF
 * under the user's Documents folder. It strips characters that are illegal in paths from the
 * report name. It never overwrites an existing file; instead it adds a numbered suffix to the
 * name.
 */
using Autofac;
using QuadeTra.LiveStats.Basketball.Hubs.Reporting;
using QuadeTra.LiveStats.Basketball.ReportingService;
using QuadeTra.LiveStats.Basketball.WinDesktop.Infrastructure;
using QuadeTra.LiveStats.Basketball.WinDesktop.Infrastructure.DependencyRegistrations;
using QuadeTra.LiveStats.Core.Extensions;
using QuadeTra.LiveStats.Domain;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using IReportFileWriter = QuadeTra.LiveStats.Reporting.IReportFileWriter;

namespace QuadeTra.LiveStats.Basketball.Altavel.WinDesktopApp.Infrastructure.DependencyRegistrations
{
    public class ReportingServiceRegistrationModule : Module
    {
        protected override void Load(ContainerBuilder builder)
        {
            builder.RegisterType<Basketball.ReportingService.ReportConfiguration.ReportConfigurationService>()
                .SingleInstance();

            builder.RegisterType<ReportFileWriter>().AsImplementedInterfaces().SingleInstance();

            // A new ReportsManager is created for each lifetime scope, unlike the shared services
            // around it.
            builder.RegisterType<ReportsManager>().AsSelf().InstancePerLifetimeScope();

            builder.RegisterType<PrintManager>().AsImplementedInterfaces().SingleInstance();
            builder.RegisterType<PdfGeneratorToolProvider>().AsImplementedInterfaces().SingleInstance();

            base.Load(builder);
        }

        /// <summary>
        /// Exposed to the container through its interfaces, so callers depend on IReportFileWriter
        /// rather than on this nested type.
        /// </summary>
        private class ReportFileWriter : IReportFileWriter
        {
            public string WriteToFile(byte[] pdfBytes, string reportName)
            {
                // SpecialFolder.Personal is the user's Documents folder, so reports land in
                // Documents\QuadeTra\Reports.
                var baseFolderName = Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal), "QuadeTra", "Reports");
                if (!Directory.Exists(baseFolderName))
                {
                    Directory.CreateDirectory(baseFolderName);
                }

                var fullFileName = GenerateUniqueFileName(baseFolderName, reportName);
                // Returns the full path actually written, which may carry a numeric suffix.
                File.WriteAllBytes(fullFileName, pdfBytes);

                return fullFileName;
            }

            public Task<string> WriteToFileAsync(byte[] pdfBytes, string reportName)
            {
                // The write runs synchronously on the calling thread; the task is already complete
                // when returned.
                return Task.FromResult(WriteToFile(pdfBytes, reportName));
            }

            /// <summary>
            /// Called first with a null counter, which adds no suffix. The counter is 1 on the
            /// first retry, so "Box Score" gives "Box Score.pdf", then "Box Score (1).pdf", then
            /// "Box Score (2).pdf".
            /// </summary>
            private string GenerateUniqueFileName(string folderName, string reportName, int? counter = null)
            {
                var counter2 = counter.HasValue ? $" ({counter})" : string.Empty;
                // Removes every character that is invalid in a path or a file name, so "Q1/Q2"
                // becomes "Q1Q2". On the recursive calls the name is already clean.
                Path.GetInvalidPathChars().Concat(Path.GetInvalidFileNameChars()).ToArray().ForEach(x =>
                {
                    reportName = reportName.Replace(x.ToString(), "");
                });

                var fullFileName = Path.Combine(folderName, $"{reportName}{counter2}.pdf");
                if (!File.Exists(fullFileName)) return fullFileName;

                // Recurses with the next counter until it finds a name that does not exist yet.
                return GenerateUniqueFileName(folderName, reportName, (counter ?? 0) + 1);
            }
        }
    }
}
