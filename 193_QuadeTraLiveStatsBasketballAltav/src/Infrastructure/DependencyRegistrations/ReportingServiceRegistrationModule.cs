/*
 * Registers reporting components: the game aggregator, a PDF file writer, a reports manager per
 * lifetime scope, the print manager, the PDF generator tool provider and default images taken from
 * this assembly. The writer removes characters that are invalid in paths or file names from the
 * report name and appends an increasing " (n)" counter until the file name is free, so existing
 * reports are never overwritten.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Autofac;

using QuadeTra.LiveStats.Basketball.Hubs.Reporting;
using QuadeTra.LiveStats.Basketball.ReportingService;
using QuadeTra.LiveStats.Core.Extensions;
using QuadeTra.LiveStats.Messaging.ServiceBus;
using QuadeTra.Logging;
using QuadeTra.LiveStats.Basketball.WinDesktop.Infrastructure;
using QuadeTra.LiveStats.Basketball.SharedAggregators;
using QuadeTra.LiveStats.Reporting;
using QuadeTra.LiveStats.Basketball.WinDesktop.Infrastructure.DependencyRegistrations;

namespace QuadeTra.LiveStats.Basketball.Altavan.WinDesktopApp.Infrastructure.DependencyRegistrations
{
    public class ReportingServiceRegistrationModule : Module
    {
        protected override void Load(ContainerBuilder builder)
        {
            builder.RegisterType<GameAggregator>()
                .AsAggregator();

            builder.RegisterType<ReportFileWriter>().AsImplementedInterfaces().SingleInstance();
            // Per lifetime scope, unlike the single-instance services around it.
            builder.RegisterType<ReportsManager>().AsSelf().InstancePerLifetimeScope();
            builder.RegisterType<ReportingService.PrintManager>().AsImplementedInterfaces().SingleInstance();
            builder.RegisterType<PdfGeneratorToolProvider>().AsImplementedInterfaces().SingleInstance();
            // Images come from the assembly that holds this module.
            builder.Register(c => new ReportingDefaultImageProvider(typeof(ReportingServiceRegistrationModule).Assembly)).AsImplementedInterfaces().SingleInstance();
            base.Load(builder);
        }

        /// <summary>
        /// Writes reports to Documents\QuadeTra\Reports, creating the folder and any missing parents
        /// on first use.
        /// </summary>
        class ReportFileWriter : IReportFileWriter
        {
            public string WriteToFile(byte[] pdfBytes, string reportName)
            {
                string destinationDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "QuadeTra", "Reports");

                if (!Directory.Exists(destinationDir))
                {
                    Directory.CreateDirectory(destinationDir);
                }

                string reportFilePath = GenerateUniqueFileName(destinationDir, reportName);

                // Overwrites nothing, since GenerateUniqueFileName returns only a path that did
                // not exist when checked.
                File.WriteAllBytes(reportFilePath, pdfBytes);

                return reportFilePath;
            }

            /// <summary>
            /// WriteToFile runs before the task is created, so the write happens on the calling
            /// thread and its exceptions are thrown directly rather than through a faulted task.
            /// </summary>
            public Task<string> WriteToFileAsync(byte[] pdfBytes, string reportName) => Task.FromResult(WriteToFile(pdfBytes, reportName));

            private string GenerateUniqueFileName(string folderName, string reportName, int? counter = null)
            {
                // The first call has no counter and yields no suffix; retries yield " (1)", " (2)"
                // and so on.
                string counterString = counter.HasValue ? $" ({counter})" : string.Empty;

                // Removes every invalid character from the name; on retries the name is already
                // stripped, so this does nothing more. An empty or fully stripped name gives
                // ".pdf".
                Path.GetInvalidPathChars().Concat(Path.GetInvalidFileNameChars()).ToArray().ForEach(c =>
                {
                    reportName = reportName.Replace(c.ToString(), "");
                });

                var reportFilePath = Path.Combine(folderName, $"{reportName}{counterString}.pdf");

                // Example: if "Box Score.pdf" exists, the next try is "Box Score (1).pdf", then
                // "Box Score (2).pdf"; the recursion depth grows with the number of existing
                // copies.
                return File.Exists(reportFilePath) ? GenerateUniqueFileName(folderName, reportName, (counter ?? 0) + 1) : reportFilePath;
            }
        }
    }
}
