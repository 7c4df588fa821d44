/*
 * Carries the choices that PdfPrinter applies to a print job. The four-argument constructor leaves
 * Landscape false and Kind at A4. The six-argument constructor chains to it and then sets
 * orientation and paper. Every property stays settable afterwards.
 */
using System.Drawing.Printing;

namespace QuadeTra.LiveStats.Reporting
{
    public class PrintSettings
    {
        public string PrinterName { get; set; }
        /// <summary>
        /// PdfPrinter casts this value to short when it sets the copy count.
        /// </summary>
        public int NumberOfCopies { get; set; }
        public bool TwoSided { get; set; }
        /// <summary>
        /// Null keeps the printer's default resolution; a value is used for both axes.
        /// </summary>
        public int? ResolutionDpi { get; set; }
        public bool Landscape { get; set; }

        public PrintSettings(string printerName, int numberOfCopies, bool twoSided, int? resolutionDpi)
        {
            PrinterName = printerName;
            NumberOfCopies = numberOfCopies;
            TwoSided = twoSided;
            ResolutionDpi = resolutionDpi;
        }

        public PrintSettings(string printerName, int numberOfCopies, bool twoSided, int? resolutionDpi, bool landscape, PaperKind kind) : this(printerName, numberOfCopies, twoSided, resolutionDpi)
        {
            Landscape = landscape;
            Kind = kind;
        }

        /// <summary>
        /// The initializer runs before either constructor body, so only the six-argument
        /// constructor or a later assignment changes Kind from A4.
        /// </summary>
        public PaperKind Kind { get; set; } = PaperKind.A4;
    }
}
