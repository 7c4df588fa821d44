/*
 * Produces report PDFs by driving NReco's HtmlToPdfConverter over the wkhtmltopdf tool found by
 * IPdfGeneratorToolProvider. Each call builds a new converter, asking the provider for the tool
 * path again. It then applies the header and footer HTML, orientation, paper size and optional
 * margins before converting the body.
 */
namespace QuadeTra.LiveStats.Reporting
{
    /// <summary>
    /// Refer to the NReco.PdfGenerator Nuget for all options.
    /// </summary>
    public class ReportPdfGenerator : IReportPdfGenerator
    {
        private readonly IPdfGeneratorToolProvider _pdfGeneratorToolProvider;

        public ReportPdfGenerator(IPdfGeneratorToolProvider pdfGeneratorToolProvider)
        {
            _pdfGeneratorToolProvider = pdfGeneratorToolProvider;
        }

        public byte[] GeneratePdfReport(string headerHtml, string footerHtml, string bodyHtml)
        {
            // Same as calling the full overload with Portrait, A4 and no margins.
            return GeneratePdfReport(headerHtml, footerHtml, bodyHtml, PageOrientation.Portrait, PaperKind.A4);
        }

        public byte[] GeneratePdfReport(string headerHtml, string footerHtml, string bodyHtml, PageOrientation pageOrientation, PaperKind paperKind, PageMargins pageMargins = null)
        {
            var htmlToPdfConverter = CreateHtmlToPdfConverter();
            htmlToPdfConverter.PageHeaderHtml = headerHtml;
            htmlToPdfConverter.PageFooterHtml = footerHtml;
            htmlToPdfConverter.Orientation = pageOrientation is PageOrientation.Portrait ? NReco.PdfGenerator.PageOrientation.Portrait : NReco.PdfGenerator.PageOrientation.Landscape;
            // Throws ArgumentOutOfRangeException for a PaperKind outside the six named members,
            // before any conversion starts.
            htmlToPdfConverter.Size = Translate(paperKind);
            // Without margins the converter keeps its own defaults. Given margins are copied side
            // by side, nulls included.
            if (pageMargins is not null)
            {
                htmlToPdfConverter.Margins = new NReco.PdfGenerator.PageMargins
                {
                    Bottom = pageMargins.Bottom,
                    Left = pageMargins.Left,
                    Right = pageMargins.Right,
                    Top = pageMargins.Top
                };
            }
            // Returns the PDF for the body HTML, with the header and footer HTML applied to its
            // pages.
            return htmlToPdfConverter.GeneratePdf(bodyHtml);
        }

        private NReco.PdfGenerator.HtmlToPdfConverter CreateHtmlToPdfConverter()
        {
            // Queried on every call, so provider failures, such as a tool that is not installed,
            // propagate from here.
            var pdfGeneratorToolFullPath = _pdfGeneratorToolProvider.GetPdfGeneratorToolPath();

            // The full path is split for NReco, so "/usr/local/bin/wkhtmltopdf" gives the file
            // name "wkhtmltopdf" and the folder "/usr/local/bin". The extra arguments apply print
            // media CSS and ignore media that fails to load. The portrait A4 defaults set here are
            // overwritten by GeneratePdfReport.
            var htmlToPdfConverter = new NReco.PdfGenerator.HtmlToPdfConverter
            {
                WkHtmlToPdfExeName = Path.GetFileName(pdfGeneratorToolFullPath),
                PdfToolPath = Path.GetDirectoryName(pdfGeneratorToolFullPath),
                CustomWkHtmlArgs = "--print-media-type --load-media-error-handling ignore",
                Orientation = NReco.PdfGenerator.PageOrientation.Portrait,
                Size = NReco.PdfGenerator.PageSize.A4,
            };
            
            htmlToPdfConverter.License.SetLicenseKey(
                "LICENSE_OWNER_PLACEHOLDER",
                "LICENSE_KEY_PLACEHOLDER"
            );

            return htmlToPdfConverter;
        }

        /// <summary>
        /// Maps each PaperKind to the NReco size of the same name; a cast value such as
        /// (PaperKind)2 reaches the throwing arm.
        /// </summary>
        private static NReco.PdfGenerator.PageSize Translate(PaperKind paperKind)
        {
            return paperKind switch
            {
                PaperKind.Letter => NReco.PdfGenerator.PageSize.Letter,
                PaperKind.A2 => NReco.PdfGenerator.PageSize.A2,
                PaperKind.A3 => NReco.PdfGenerator.PageSize.A3,
                PaperKind.A4 => NReco.PdfGenerator.PageSize.A4,
                PaperKind.A5 => NReco.PdfGenerator.PageSize.A5,
                PaperKind.A6 => NReco.PdfGenerator.PageSize.A6,
                _ => throw new ArgumentOutOfRangeException(nameof(paperKind), paperKind, null)
            };
        }
    }
}
