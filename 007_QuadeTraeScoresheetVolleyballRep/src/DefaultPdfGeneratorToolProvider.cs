/*
 * Resolves where the wkhtmltopdf executable lives. On non-Windows platforms that is a fixed system
 * location; on Windows it is a subfolder beside the entry assembly.
 */
using System.IO;
using System.Reflection;
using System.Runtime;
using System.Runtime.InteropServices;
using QuadeTra.LiveStats.Reporting;

namespace QuadeTra.eScoresheet.Volleyball.Reporting
{
    public class DefaultPdfGeneratorToolProvider : IPdfGeneratorToolProvider
    {
        public string GetPdfGeneratorToolPath()
        {
            var currentExecutableLocation = Assembly.GetEntryAssembly()?.Location;
            var pdfGeneratorToolFileName = "wkhtmltopdf";

            if (!RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
            {
                return Path.Combine("/usr/local/bin", pdfGeneratorToolFileName);
            }

            pdfGeneratorToolFileName += ".exe";

            // On Windows the path is the entry assembly's directory, then a wkhtmltopdf folder,
            // then wkhtmltopdf.exe, so the tool has to ship next to the application.
            return Path.Combine(Path.GetDirectoryName(currentExecutableLocation), "wkhtmltopdf", pdfGeneratorToolFileName);
        }
    }
}
