/*
 * Data contract for a generated report sent to reporting hub clients, carrying the report bytes,
 * print options and the printers to choose from, under the camelCase names set in each DataMember.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Hubs.Reporting
{
    [DataContract]
    public class ReportViewModel
    {
        [DataMember(IsRequired = true, Name = "name")]
        public string Name { get; set; }

        [DataMember(IsRequired = true, Name = "data")]
        public byte[] Data { get; set; }

        /// <summary>
        /// This is the only member not marked required, and it is null when a fixture has no print
        /// settings.
        /// </summary>
        [DataMember(Name = "printerName")]
        public string PrinterName { get; set; }

        [DataMember(IsRequired = true, Name = "availablePrinters")]
        public string[] AvailablePrinters { get; set; }

        [DataMember(IsRequired = true, Name = "numberOfCopies")]
        public int NumberOfCopies { get; set; }

        [DataMember(IsRequired = true, Name = "twoSided")]
        public bool TwoSided { get; set; }
    }
}
