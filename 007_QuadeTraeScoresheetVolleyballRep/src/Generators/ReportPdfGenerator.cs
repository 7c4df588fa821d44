/*
 * Turns header, footer and body HTML into PDF bytes using NReco's HtmlToPdfConverter, which drives
 * wkhtmltopdf. Each call builds a new converter from the path the tool provider resolves. It then
 * sets the orientation, header and footer before rendering the body.
 */
using System.IO;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Reporting;
using NReco.PdfGenerator;

namespace QuadeTra.eScoresheet.Volleyball.Reporting.Generators
{
    public class ReportPdfGenerator : IReportPdfGenerator
    {
        private readonly IPdfGeneratorToolProvider _pdfGeneratorToolProvider;

        public ReportPdfGenerator(IPdfGeneratorToolProvider pdfGeneratorToolProvider)
        {
            Guard.ArgumentNotNull(pdfGeneratorToolProvider, nameof(pdfGeneratorToolProvider));

            _pdfGeneratorToolProvider = pdfGeneratorToolProvider;
        }

        /// <summary>
        /// This overload takes no orientation and always renders in landscape.
        /// </summary>
        public byte[] GeneratePdfReport(string headerHtml, string footerHtml, string bodyHtml)
        {
            return GeneratePdfReport(headerHtml, footerHtml, bodyHtml, QuadeTra.LiveStats.Reporting.PageOrientation.Landscape);
        }

        public byte[] GeneratePdfReport(string headerHtml, string footerHtml, string bodyHtml, QuadeTra.LiveStats.Reporting.PageOrientation pageOrientation)
        {
            // Empty HTML for any of the three parts is rejected before a converter is created.
            Guard.ArgumentNotEmpty(headerHtml, nameof(headerHtml));
            Guard.ArgumentNotEmpty(footerHtml, nameof(footerHtml));
            Guard.ArgumentNotEmpty(bodyHtml, nameof(bodyHtml));

            var htmlConverter = CreateHtmlToPdfConverter();

            // Only Portrait maps to portrait; every other value of the reporting enum falls back
            // to landscape.
            htmlConverter.Orientation = pageOrientation == QuadeTra.LiveStats.Reporting.PageOrientation.Portrait 
                ? NReco.PdfGenerator.PageOrientation.Portrait 
                : NReco.PdfGenerator.PageOrientation.Landscape;

            // Added CustomWkHtmlArgs to support linux implementation, based on these. 
            // We need to use the --print-media-type argument to ensure that we have the table borders appearing on linux reports. 
            // https://stackoverflow.com/questions/47390319/images-and-borders-are-not-displayed-in-wkhtmltopdf-generated-pdf-document
            // https://groups.google.com/forum/#!topic/wkhtmltopdf/b0JnLupmG6s

            htmlConverter.PageHeaderHtml = headerHtml; 
            htmlConverter.PageFooterHtml = footerHtml; 

            return htmlConverter.GeneratePdf(bodyHtml);
        }

        /// <summary>
        /// A fresh converter is made for each report. The full tool path is split into a file name
        /// and a directory: for example, /usr/local/bin/wkhtmltopdf gives the name wkhtmltopdf and
        /// the directory /usr/local/bin.
        /// </summary>
        private HtmlToPdfConverter CreateHtmlToPdfConverter()
        {
            var pdfGeneratorToolPath = _pdfGeneratorToolProvider.GetPdfGeneratorToolPath();

            var htmlToPdfConverter = new HtmlToPdfConverter()
            {
                WkHtmlToPdfExeName = Path.GetFileName(pdfGeneratorToolPath),
                PdfToolPath = Path.GetDirectoryName(pdfGeneratorToolPath), 
                CustomWkHtmlArgs = "--print-media-type"                
            };

            // The license is applied to every new converter before it is returned.
            htmlToPdfConverter.License
                              .SetLicenseKey("<LICENSE_OWNER>",
                                             "<LICENSE_KEY>");

            return htmlToPdfConverter;
        }
    }
}
