using System.Runtime.InteropServices;
using System.Security.AccessControl;
using Microsoft.Win32;

namespace QuadeTra.LiveStats.Reporting;

/// <summary>
/// Finds the wkhtmltopdf executable: a fixed path off Windows, then a bundled copy, then the
/// registry.
/// </summary>
public class RegistryBasedPdfToolProvider : IPdfGeneratorToolProvider
{
    private const string WkHtmlToPdfDataKeySubKeyName = @"SOFTWARE\wkhtmltopdf";
    private const string PdfGeneratorInstallPathKeyName = "PdfPath";
    private const string PdfGeneratorToolName = "PDF Generator";

    public string GetPdfGeneratorToolPath()
    {
        if (!RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
        {
            // Off Windows the path is returned without checking that the file exists.
            return Path.Combine("/usr/local/bin", "wkhtmltopdf");
        }
        
        // A copy next to the application wins over any installed one.
        var toolPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "WkHtmlToPdf", "wkhtmltopdf.exe");
        if (File.Exists(toolPath))
        {
            return toolPath;
        }

        // Local Machine 64bit view
        using var localMachineX64View = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64);

        // Open the WkHtmlToPdf data key in read mode with permission to query (read) values
        using var wkHtmlToPdfDataKey =
            localMachineX64View.OpenSubKey(WkHtmlToPdfDataKeySubKeyName, RegistryRights.QueryValues);

        // Check WKHtmlToPdf is installed
        if (wkHtmlToPdfDataKey is null)
        {
            // No values for us to use - WKHtmlToPdf NOT installed
            throw new InvalidOperationException($"{PdfGeneratorToolName} tool is not installed.");
        }

        // Get the path to the WKHtmlToPdf executable
        if (wkHtmlToPdfDataKey.GetValue(PdfGeneratorInstallPathKeyName) is not string
            wkHtmlToPdfExecutablePath || string.IsNullOrWhiteSpace(wkHtmlToPdfExecutablePath))
        {
            // The value must be a non-blank string; other value types fail here as well.
            throw new InvalidOperationException(
                $"Couldn't get the path to {PdfGeneratorToolName} tool.");
        }

        return wkHtmlToPdfExecutablePath;
    }
}
