/*
 * Finds the wkhtmltopdf executable in one of two places. A copy in a WkHtmlToPdf folder beside the
 * application wins. Otherwise the path and version are read from the 64-bit local-machine
 * registry. A missing key, an empty path, an unparsable version or a version below 0.12.4 throws
 * InvalidOperationException instead of returning.
 */
using System;
using System.IO;
using System.Security.AccessControl;
using QuadeTra.LiveStats.Basketball.Altavel.ReportingService;
using Microsoft.Win32;

namespace QuadeTra.LiveStats.Basketball.Altavel.WinDesktopApp.Infrastructure
{
    internal class PdfGeneratorToolProvider : IPdfGeneratorToolProvider
    {
        public string GetPdfGeneratorToolPath()
        {
            string localPdfGeneratorPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "WkHtmlToPdf", "wkhtmltopdf.exe");
            if (File.Exists(localPdfGeneratorPath))
            {
                return localPdfGeneratorPath;
            }

            // The 64-bit view is opened explicitly so a 32-bit process reads the same key as a
            // 64-bit install, not the redirected WOW6432Node copy.
            var filterName = Microsoft.Win32.RegistryView.Registry64;
            var registryHive = Microsoft.Win32.RegistryHive.LocalMachine;
            RegistryKey key = RegistryKey.OpenBaseKey(registryHive, filterName);

            using (key)
            {
                RegistryKey subkey = key.OpenSubKey(@"SOFTWARE\wkhtmltopdf", RegistryRights.QueryValues);
                if (subkey == null)
                {
                    throw new InvalidOperationException("PDF Generator tool is not installed.");
                }

                string pdfPath;
                using (subkey)
                {
                    // The as cast gives null when the value is absent or not a string, such as a
                    // DWORD, and the check below turns that into an exception.
                    pdfPath = subkey.GetValue("PdfPath") as string;
                    if (string.IsNullOrWhiteSpace(pdfPath))
                    {
                        throw new InvalidOperationException("Couldn't get the path to PDF Generator tool.");
                    }

                    string version = subkey.GetValue("Version") as string;

                    // Version.TryParse needs at least major.minor, so a value like "0" fails here.
                    // "0.12.3" parses but is rejected below, while "0.12.4" or "0.13" is accepted.
                    if (string.IsNullOrWhiteSpace(version) || !Version.TryParse(version, out Version pdfToolVersion))
                    {
                        throw new InvalidOperationException("Couldn't get the version of PDF Generator tool.");
                    }

                    if (pdfToolVersion < new Version(0, 12, 4))
                    {
                        throw new InvalidOperationException($"Version of PDF Generator tool is not supported: {pdfToolVersion}");
                    }
                    return pdfPath;
                }
            }
        }
    }
}
