/*
 * Printable report payload: the document bytes plus print settings, namely the chosen printer, the
 * printers offered, the copy count and whether to print on both sides.
 */
using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models;

[DataContract]
public class Report
{
  [DataMember(Name = "name")]
  public string Name { get; set; }

  [DataMember(Name = "data")]
  public byte[] Data { get; set; }

  [DataMember(Name = "printerName")]
  public string PrinterName { get; set; }
  
  [DataMember(Name = "availablePrinters")]
  public string[] AvailablePrinters { get; set; }

  [DataMember(Name = "numberOfCopies")]
  public int NumberOfCopies { get; set; }
  
  [DataMember(Name = "twoSided")]
  public bool TwoSided { get; set; }

}
