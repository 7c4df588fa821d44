// Replacement of the PdfiumViewer package (not served by any registry): the members that 118 and
// 189 call. Pages are rasterised by the served PDFtoImage (PDFium) and handed back as
// System.Drawing images; printing them goes to a printer, a device, through System.Drawing.Printing.
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using PDFtoImage;
using SkiaSharp;

namespace PdfiumViewer
{
    [Flags]
    public enum PdfRenderFlags
    {
        None = 0,
        Annotations = 1,
        ForPrinting = 2048,
        CorrectFromDpi = 65536
    }

    public class PdfDocument : IDisposable
    {
        private readonly byte[] _pdfBytes;

        private PdfDocument(byte[] pdfBytes)
        {
            _pdfBytes = pdfBytes;
            PageCount = Conversion.GetPageCount(pdfBytes);
        }

        public int PageCount { get; }

        public static PdfDocument Load(Stream stream)
        {
            using var copy = new MemoryStream();
            stream.CopyTo(copy);
            return new PdfDocument(copy.ToArray());
        }

        public Image Render(int page, float dpiX, float dpiY, PdfRenderFlags flags)
        {
            var options = new RenderOptions
            {
                Dpi = (int) Math.Round(Math.Max(dpiX, dpiY)),
                WithAnnotations = flags.HasFlag(PdfRenderFlags.Annotations) || flags.HasFlag(PdfRenderFlags.ForPrinting),
                WithFormFill = flags.HasFlag(PdfRenderFlags.ForPrinting)
            };
            using var bitmap = Conversion.ToImage(_pdfBytes, page, options: options);
            using var png = bitmap.Encode(SKEncodedImageFormat.Png, 100);
            return Image.FromStream(new MemoryStream(png.ToArray()));
        }

        /// <summary>A print document that draws one rendered page on each printed page.</summary>
        public PrintDocument CreatePrintDocument()
        {
            var printDocument = new PrintDocument();
            var currentPage = 0;
            printDocument.BeginPrint += (_, _) => currentPage = 0;
            printDocument.PrintPage += (_, e) =>
            {
                using var image = Render(currentPage, e.Graphics.DpiX, e.Graphics.DpiY, PdfRenderFlags.ForPrinting | PdfRenderFlags.CorrectFromDpi);
                e.Graphics.DrawImage(image, e.MarginBounds);
                currentPage++;
                e.HasMorePages = currentPage < PageCount;
            };
            return printDocument;
        }

        public void Dispose()
        {
        }
    }
}
