/*
 * Printing options sent with a report: language, printer, per-printer options, copy count,
 * two-sided printing and an optional resolution.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.DataContracts;

namespace QuadeTra.LiveStats.Basketball.DataContracts.Printing
{
    [DataContract]
    public class PrintSettings
    {
        /// <summary>
        /// IsRequired makes deserialization fail when the language key is missing, unlike every
        /// other member here.
        /// </summary>
        [DataMember(Name = "language", IsRequired = true)]
        public LanguageDto Language { get; set; }

        [DataMember(Name = "printerName")]
        public string PrinterName { get; set; }

        [DataMember(Name = "printersOptions")]
        public PrinterOptions[] PrintersOptions { get; set; }

        [DataMember(Name = "numberOfCopies")]
        public int NumberOfCopies { get; set; }

        [DataMember(Name = "twoSided")]
        public bool TwoSided { get; set; }

        /// <summary>
        /// Null leaves the resolution unset.
        /// </summary>
        [DataMember(Name = "resolutionDpi")]
        public int? ResolutionDpi { get; set; }
    }
}
