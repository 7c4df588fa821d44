/*
 * Tests report output. The PDF generator, using the wkhtmltopdf found on PATH, must turn a header,
 * a footer and a 120-paragraph body into a PDF of several pages, and must refuse a paper kind it
 * has no size for. The file writer must drop the slash from the title and never reuse a file name.
 */
using PDFtoImage;
using QuadeTra.LiveStats.Reporting;
using Xunit;

namespace Services.Tests;

public class ReportingTests
{
    /// <summary>The wkhtmltopdf program on this machine's PATH (the Debian package).</summary>
    private sealed class PathPdfToolProvider : IPdfGeneratorToolProvider
    {
        /// <summary>
        /// Tries every PATH folder in order and takes the first that has the file. First throws if
        /// none has it, which fails the test.
        /// </summary>
        public string GetPdfGeneratorToolPath() =>
            (Environment.GetEnvironmentVariable("PATH") ?? "").Split(Path.PathSeparator)
            .Select(folder => Path.Combine(folder, "wkhtmltopdf")).First(File.Exists);
    }

    [Fact]
    public void HtmlReportBecomesPdfWithPages()
    {
        var generator = new ReportPdfGenerator(new PathPdfToolProvider());
        // 120 paragraphs on landscape A5 are enough to fill more than one page.
        var body = "<html><body>" + string.Concat(Enumerable.Range(1, 120).Select(i => $"<p>Row {i}</p>")) + "</body></html>";

        var pdf = generator.GeneratePdfReport("<html><body>Header</body></html>", "<html><body>Footer</body></html>", body,
            PageOrientation.Landscape, PaperKind.A5, new PageMargins { Top = 20, Bottom = 20, Left = 10, Right = 10 });

        // A PDF file starts with the bytes "%PDF".
        Assert.Equal("%PDF", System.Text.Encoding.ASCII.GetString(pdf, 0, 4));
        Assert.True(Conversion.GetPageCount(pdf) > 1);
    }

    [Fact]
    public void PaperKindWithoutPageSizeIsRefused()
    {
        var generator = new ReportPdfGenerator(new PathPdfToolProvider());

        Assert.Throws<ArgumentOutOfRangeException>(() =>
            generator.GeneratePdfReport("<p>h</p>", "<p>f</p>", "<p>b</p>", PageOrientation.Portrait, (PaperKind)5));
    }

    [Fact]
    public void ReportFileNamesNeverOverwrite()
    {
        var folder = Path.Combine(Path.GetTempPath(), "reports-" + Guid.NewGuid().ToString("N"));
        var writer = new ReportFileWriter(folder);

        // The slash is removed from the title, giving "Boxscore.pdf". The second write with the
        // same title gets " (1)" instead of overwriting the first file.
        var first = writer.WriteToFile(new byte[] { 1 }, "Box/score");
        var second = writer.WriteToFile(new byte[] { 2 }, "Box/score");

        Assert.Equal(Path.Combine(folder, "Boxscore.pdf"), first);
        Assert.Equal(Path.Combine(folder, "Boxscore (1).pdf"), second);
        // Removes the folder and everything in it.
        Directory.Delete(folder, true);
    }
}
