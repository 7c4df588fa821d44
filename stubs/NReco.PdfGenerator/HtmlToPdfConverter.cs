// Replacement of the NReco.PdfGenerator package (not served by any registry): the members that
// 007, 118 and 189 call. Writes the header, footer and body HTML to temporary files and runs the
// wkhtmltopdf program on them (Debian package wkhtmltopdf), returning the PDF it writes.
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;

namespace NReco.PdfGenerator
{
    public enum PageOrientation
    {
        Default,
        Portrait,
        Landscape
    }

    public enum PageSize
    {
        Default,
        A2,
        A3,
        A4,
        A5,
        A6,
        Letter
    }

    /// <summary>Page margins in millimetres; null keeps wkhtmltopdf's own margin.</summary>
    public class PageMargins
    {
        public float? Top { get; set; }
        public float? Bottom { get; set; }
        public float? Left { get; set; }
        public float? Right { get; set; }
    }

    /// <summary>
    /// Holds the owner and key that the callers hand in. wkhtmltopdf, which this replacement runs,
    /// has no licence of its own, so nothing here checks them.
    /// </summary>
    public class LicenseInfo
    {
        public string Owner { get; private set; }
        public string Key { get; private set; }

        public void SetLicenseKey(string owner, string key)
        {
            Owner = owner;
            Key = key;
        }
    }

    public class HtmlToPdfConverter
    {
        public string PdfToolPath { get; set; }
        public string WkHtmlToPdfExeName { get; set; } = "wkhtmltopdf";
        public string CustomWkHtmlArgs { get; set; }
        public PageOrientation Orientation { get; set; } = PageOrientation.Default;
        public PageSize Size { get; set; } = PageSize.Default;
        public PageMargins Margins { get; set; } = new PageMargins();
        public string PageHeaderHtml { get; set; }
        public string PageFooterHtml { get; set; }
        public LicenseInfo License { get; } = new LicenseInfo();

        public byte[] GeneratePdf(string htmlContent)
        {
            var workFolder = Path.Combine(Path.GetTempPath(), "pdfgen-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(workFolder);
            try
            {
                // With no PdfToolPath the program is looked up on the PATH; NReco instead unpacks
                // its bundled wkhtmltopdf and runs that copy.
                var tool = string.IsNullOrEmpty(PdfToolPath) ? WkHtmlToPdfExeName : Path.Combine(PdfToolPath, WkHtmlToPdfExeName);
                var startInfo = new ProcessStartInfo(tool)
                {
                    RedirectStandardError = true,
                    RedirectStandardOutput = true,
                    UseShellExecute = false
                };
                var args = startInfo.ArgumentList;
                args.Add("--quiet");
                if (Orientation != PageOrientation.Default) { args.Add("--orientation"); args.Add(Orientation.ToString()); }
                if (Size != PageSize.Default) { args.Add("--page-size"); args.Add(Size.ToString()); }
                AddMargin(args, "-T", Margins?.Top);
                AddMargin(args, "-B", Margins?.Bottom);
                AddMargin(args, "-L", Margins?.Left);
                AddMargin(args, "-R", Margins?.Right);
                // Splitting on spaces ignores quotes, so a quoted value containing a space reaches
                // wkhtmltopdf as separate arguments; NReco adds the string to the command line as
                // written.
                foreach (var arg in (CustomWkHtmlArgs ?? string.Empty).Split(' ', StringSplitOptions.RemoveEmptyEntries))
                {
                    args.Add(arg);
                }
                AddHtmlFile(args, "--header-html", Path.Combine(workFolder, "header.html"), PageHeaderHtml);
                AddHtmlFile(args, "--footer-html", Path.Combine(workFolder, "footer.html"), PageFooterHtml);
                AddHtmlFile(args, null, Path.Combine(workFolder, "body.html"), htmlContent ?? string.Empty);
                var outputFile = Path.Combine(workFolder, "out.pdf");
                args.Add(outputFile);

                using var process = Process.Start(startInfo);
                var errorOutput = process.StandardError.ReadToEndAsync();
                process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                // wkhtmltopdf exits with 1 when only a linked resource failed; the PDF is still written.
                if (!File.Exists(outputFile) || (process.ExitCode != 0 && process.ExitCode != 1))
                {
                    // NReco reports a failed run with its own WkHtmlToPdfException; this stub
                    // throws InvalidOperationException, which a catch for that type does not
                    // receive.
                    throw new InvalidOperationException($"PDF generation failed (exit code {process.ExitCode}): {errorOutput.Result}");
                }
                return File.ReadAllBytes(outputFile);
            }
            finally
            {
                Directory.Delete(workFolder, true);
            }
        }

        private static void AddMargin(System.Collections.ObjectModel.Collection<string> args, string option, float? millimetres)
        {
            if (millimetres is null) return;
            args.Add(option);
            args.Add(millimetres.Value.ToString(CultureInfo.InvariantCulture) + "mm");
        }

        private static void AddHtmlFile(System.Collections.ObjectModel.Collection<string> args, string option, string path, string html)
        {
            if (html is null) return;
            File.WriteAllText(path, html);
            if (option is not null) args.Add(option);
            args.Add(path);
        }
    }
}
