/*
 * Finds the wkhtmltopdf executable used for PDF generation. A copy in the WkHtmlToPdf folder under
 * the application base directory is used if it exists. Otherwise the path is read from the 64-bit
 * local machine registry, and it is returned only when the key exists, PdfPath is not blank and
 * Version parses as at least 0.12.4. Every registry failure throws InvalidOperationException.
 */
using QuadeTra.LiveStats.Basketball.ReportingService;
using Microsoft.Win32;
using System;
using System.IO;
using System.Security.AccessControl;

using QuadeTra.LiveStats.Reporting;

namespace QuadeTra.LiveStats.Basketball.Infrastructure
{
    public class PdfGeneratorToolProvider : IPdfGeneratorToolProvider
    {
        public string GetPdfGeneratorToolPath()
        {
            // Use the WkHtmlToPdf version that has been packed into the app folder
            var localWkHtmlToPdfPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "WkHtmlToPdf", "wkhtmltopdf.exe");
            // The bundled copy skips the registry and version checks entirely.
            if (File.Exists(localWkHtmlToPdfPath))
            {
                return localWkHtmlToPdfPath;
            }

            using (var localMachineRegistryKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64))
            {
                var wk2PdfKey = localMachineRegistryKey.OpenSubKey(@"SOFTWARE\wkhtmltopdf", RegistryRights.QueryValues);
                if (wk2PdfKey == null)
                {
                    throw new InvalidOperationException("PDF Generator tool is not installed.");
                }

                // The key is opened outside a using so that the null check can come first. This
                // using then disposes it on every exit path.
                using (wk2PdfKey)
                {
                    var pdfGeneratorToolPath = wk2PdfKey.GetValue("PdfPath") as string;
                    if (string.IsNullOrWhiteSpace(pdfGeneratorToolPath))
                    {
                        throw new InvalidOperationException("Couldn't get the path to PDF Generator tool.");
                    }

                    var pdfGeneratorToolVersion = wk2PdfKey.GetValue("Version") as string;
                    // Version.TryParse needs at least major.minor, so a value such as "12" is
                    // rejected here.
                    if (string.IsNullOrWhiteSpace(pdfGeneratorToolVersion) ||
                        !Version.TryParse(pdfGeneratorToolVersion, out var pdfGeneratorVersion))
                    {
                        throw new InvalidOperationException("Couldn't get the version of PDF Generator tool.");
                    }

                    var minimumWk2PdfVersion = new Version(0, 12, 4);
                    // The comparison is component by component: "0.12.3" fails, while "0.12.4" and
                    // "0.12.6" pass.
                    if (pdfGeneratorVersion < minimumWk2PdfVersion)
                    {
                        throw new InvalidOperationException($"Version of PDF Generator tool is not supported: {pdfGeneratorVersion}");
                    }

                    return pdfGeneratorToolPath;
                }
            }
        }
    }
}
