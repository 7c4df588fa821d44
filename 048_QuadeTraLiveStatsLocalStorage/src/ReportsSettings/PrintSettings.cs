/*
 * Serializable printer options: printer name, copy count, duplex, optional resolution,
 * orientation, paper kind and optional language. The overloaded constructors chain to the
 * four-argument one, so each overload only adds its own extra fields.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.DataContracts;

namespace QuadeTra.LiveStats.LocalStorage.ReportsSettings;

[DataContract]
public sealed class PrintSettings
{
    /// <summary>
    /// Keeps the initializer defaults: one copy and A4 paper, with every other value at its
    /// default.
    /// </summary>
    public PrintSettings()
    {
    }

    /// <summary>
    /// numberOfCopies replaces the default of 1 as given, with no range check.
    /// </summary>
    public PrintSettings(string printerName, int numberOfCopies, bool twoSided, int? resolutionDpi)
    {
        PrinterName = printerName;
        NumberOfCopies = numberOfCopies;
        TwoSided = twoSided;
        ResolutionDpi = resolutionDpi;
    }

    /// <summary>
    /// Sets orientation and paper kind, while Language stays null.
    /// </summary>
    public PrintSettings(string printerName, int numberOfCopies, bool twoSided, int? resolutionDpi, bool landscape,
        PaperKind kind) : this(printerName, numberOfCopies, twoSided, resolutionDpi)
    {
        Landscape = landscape;
        Kind = kind;
    }

    /// <summary>
    /// Sets the language, while Landscape stays false and Kind stays A4.
    /// </summary>
    public PrintSettings(string printerName, int numberOfCopies, bool twoSided, int? resolutionDpi,
        LanguageDto language) : this(
        printerName, numberOfCopies, twoSided, resolutionDpi)
    {
        Language = language;
    }

    [DataMember]
    public string PrinterName { get; set; }

    [DataMember]
    public int NumberOfCopies { get; set; } = 1;

    [DataMember]
    public bool TwoSided { get; set; }

    /// <summary>
    /// Null means no resolution was chosen.
    /// </summary>
    [DataMember]
    public int? ResolutionDpi { get; set; }

    [DataMember]
    public bool Landscape { get; set; }

    [DataMember]
    public PaperKind Kind { get; set; } = PaperKind.A4;

    [DataMember]
    public LanguageDto? Language { get; set; }
}
