/*
 * Generated report sent to hub clients: the report bytes and name, plus the print settings and
 * printer list that the broadcaster fills in.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Hubs.Reporting
{
	[DataContract]
	public class ReportViewModel
	{
		[DataMember(IsRequired = true, Name = "name")] public string Name { get; set; }

		[DataMember(IsRequired = true, Name = "data")] public byte[] Data { get; set; }
		
		/// <summary>
		/// Not required; null when no print settings exist for the fixture.
		/// </summary>
		[DataMember(Name = "printerName")] public string PrinterName { get; set; }

		[DataMember(IsRequired = true, Name = "availablePrinters")] public string[] AvailablePrinters { get; set; }

		[DataMember(IsRequired = true, Name = "numberOfCopies")] public int NumberOfCopies { get; set; }

		[DataMember(IsRequired = true, Name = "twoSided")] public bool TwoSided { get; set; }
	}
}
