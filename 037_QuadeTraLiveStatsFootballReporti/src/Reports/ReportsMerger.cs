/*
 * Joins several PDF reports into one. Each report's bytes are opened in import mode, and their
 * pages are appended to a new document in input order, report by report. The result is saved to a
 * byte array and wrapped in a new Report that takes its type and name from the given settings.
 */
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;

namespace QuadeTra.LiveStats.Football.ReportingService.Reports
{
    public sealed class ReportsMerger
    {
        public static Report Merge(IEnumerable<Report> reports, ReportSettings reportSettings)
        {
            // Select is lazy, so each source PDF is parsed only when MergePdfDocuments enumerates
            // it; PdfSharp needs Import mode so that pages can be copied into another document.
            PdfDocument merged =
                MergePdfDocuments(reports.Select(x => PdfReader.Open(new MemoryStream(x.Bytes), PdfDocumentOpenMode.Import)));

            using (MemoryStream mergedPdfBytes = new MemoryStream())
            {
                // The true argument closes the stream after writing, and MemoryStream.ToArray
                // still works on a closed stream.
                merged.Save(mergedPdfBytes, true);

                return new Report(reportSettings.Type, reportSettings.Name, mergedPdfBytes.ToArray());
            }
        }

        private static PdfDocument MergePdfDocuments(IEnumerable<PdfDocument> pdfDocuments)
        {
            PdfDocument merged = new PdfDocument();

            foreach (PdfDocument document in pdfDocuments)
            {
                //copy each of the pages from the generated document
                for (int i = 0; i < document.PageCount; i++)
                {
                    PdfPage page = document.Pages[i];
                    // AddPage copies the imported page into merged, so the pages keep their order
                    // within each source and across sources.
                    merged.AddPage(page);
                }
            }

            return merged;
        }
    };
}
