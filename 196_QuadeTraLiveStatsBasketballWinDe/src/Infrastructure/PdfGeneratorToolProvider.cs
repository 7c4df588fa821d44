/*
 * Locates the PDF generator executable. A bundled copy under the application's base folder is used
 * if it exists; otherwise the path comes from the tool's registry entry in the 64-bit local
 * machine hive. Missing or unreadable registry data and versions below 0.12.4 all raise
 * InvalidOperationException.
 */
using System;
using System.IO;
using System.Security.AccessControl;
using QuadeTra.LiveStats.Basketball.ReportingService;
using QuadeTra.LiveStats.Reporting;
using Microsoft.Win32;


namespace QuadeTra.LiveStats.Basketball.WinDesktop.Infrastructure
{
    public class PdfGeneratorToolProvider : IPdfGeneratorToolProvider
	{
		public string GetPdfGeneratorToolPath()
		{
			string pdfGeneratorToolInconvenientLocationPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "WkHtmlToPdf", "wkhtmltopdf.exe");
			if (File.Exists(pdfGeneratorToolInconvenientLocationPath)) return pdfGeneratorToolInconvenientLocationPath;

			// Registry64 reads the 64-bit view even from a 32-bit process, so a 64-bit install's
			// key is found either way.
			RegistryKey parentRegistryKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64);
			using (parentRegistryKey)
			{
				using (RegistryKey productKey = parentRegistryKey.OpenSubKey(@"SOFTWARE\wkhtmltopdf", RegistryRights.QueryValues))
				{
					if (productKey == null) throw new InvalidOperationException("PDF Generator tool is not installed.");
					using (productKey)
					{
						string pdfGeneratorToolPath = productKey.GetValue("PdfPath") as string;
						if (string.IsNullOrWhiteSpace(pdfGeneratorToolPath)) throw new InvalidOperationException("Couldn't get the path to PDF Generator tool.");

						string productVersionString = productKey.GetValue("Version") as string;
						// The version must be present and parseable. Against the minimum below,
						// 0.12.5 passes and 0.12.3 fails.
						if (string.IsNullOrWhiteSpace(productVersionString) || !Version.TryParse(productVersionString, out var productVersion)) throw new InvalidOperationException("Couldn't get the version of PDF Generator tool.");
						if (productVersion < new Version(0, 12, 4)) throw new InvalidOperationException($"Version of PDF Generator tool is not supported: {productVersion}");

						return pdfGeneratorToolPath;
					}
				}
			}
		}
	}
}
