/*
 * Pairs a printer name with a copy count; PrintSettings holds an array of these so that each
 * printer can get its own number of copies.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.DataContracts.Printing
{
    [DataContract]
	public class PrinterOptions
	{
		[DataMember(Name = "printerName")]
		public string PrinterName { get; set; }

		[DataMember(Name = "numberOfCopies")]
		public int NumberOfCopies { get; set; }

		public PrinterOptions() { }

		public PrinterOptions(string printerName, int numberOfCopies)
		{
			PrinterName = printerName;
			NumberOfCopies = numberOfCopies;
		}
	}
}
