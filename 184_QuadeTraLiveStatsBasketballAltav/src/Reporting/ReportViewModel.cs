/*
 * Data contract carrying a generated report's name and raw bytes together with print options: the
 * chosen and available printers, copy count and two-sided flag.
 */
namespace QuadeTra.LiveStats.Basketball.Altavel.Hubs.Reporting
{
    using System.Runtime.Serialization;

    [DataContract]
    public class ReportViewModel
    {
        [DataMember(IsRequired = true, Name = "name")]
        public string Name { get; set; }

        [DataMember(IsRequired = true, Name = "data")]
        public byte[] Data { get; set; }

        /// <summary>
        /// This is the only optional member; every other member is required in the contract.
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
