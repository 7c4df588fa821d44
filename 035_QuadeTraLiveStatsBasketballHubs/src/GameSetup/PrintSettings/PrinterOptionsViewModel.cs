/*
 * Carries a printer name, which may be null, and a copy count; neither member is marked required.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Hubs.GameSetup.PrintSettings;

[DataContract]
public sealed class PrinterOptionsViewModel
{
    [DataMember(Name = JsonKeys.PrinterName)]
    public string? PrinterName { get; set; }

    [DataMember(Name = JsonKeys.NumberOfCopies)]
    public int NumberOfCopies { get; set; }
}
