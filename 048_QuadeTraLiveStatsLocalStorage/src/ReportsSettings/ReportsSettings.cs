/*
 * Serializable report settings for one fixture: header and footer images, a default print setup,
 * quick-print settings, a set of per-printer setups, a default box score type name and a names
 * format. The longer constructor chains to the shorter one and then adds the last two fields.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.LocalStorage.ReportsSettings;

[DataContract]
public class ReportsSettings
{
    public ReportsSettings(string fixtureId, ImageInfo reportsHeader, ImageInfo reportsFooter,
        PrintSettings defaultPrintSettings, QuickPrintSettings quickPrintSettings, PrintSettings[] printersSettings)
    {
        FixtureId = fixtureId;
        ReportsHeader = reportsHeader;
        ReportsFooter = reportsFooter;
        DefaultPrintSettings = defaultPrintSettings;
        QuickPrintSettings = quickPrintSettings;
        PrintersSettings = printersSettings;
    }

    /// <summary>
    /// Sets the same six fields as the shorter constructor, then the box score type and names
    /// format.
    /// </summary>
    public ReportsSettings(string fixtureId, ImageInfo reportsHeader, ImageInfo reportsFooter,
        PrintSettings defaultPrintSettings, QuickPrintSettings quickPrintSettings, PrintSettings[] printersSettings,
        string defaultBoxScoreType, NamesFormat namesFormat) : this(fixtureId, reportsHeader,
        reportsFooter, defaultPrintSettings, quickPrintSettings, printersSettings)
    {
        DefaultBoxScoreType = defaultBoxScoreType;
        NamesFormat = namesFormat;
    }

    /// <summary>
    /// Leaves every reference property null and NamesFormat at Local, its first member.
    /// </summary>
    public ReportsSettings()
    {
    }

    [DataMember]
    public string FixtureId { get; set; }

    [DataMember]
    public ImageInfo ReportsHeader { get; set; }

    [DataMember]
    public ImageInfo ReportsFooter { get; set; }

    [DataMember]
    public PrintSettings DefaultPrintSettings { get; set; }

    [DataMember]
    public QuickPrintSettings QuickPrintSettings { get; set; }

    /// <summary>
    /// An array of PrintSettings entries that is kept separate from DefaultPrintSettings.
    /// </summary>
    [DataMember]
    public PrintSettings[] PrintersSettings { get; set; }

    [DataMember]
    public string DefaultBoxScoreType { get; set; }

    [DataMember]
    public NamesFormat NamesFormat { get; set; }

    /// <summary>
    /// Parses DefaultBoxScoreType case-sensitively; null or unknown text gives false, and numeric
    /// text parses.
    /// </summary>
    public bool TryGetDefaultBoxScoreType<T>(out T type) where T : struct, Enum
    {
        return Enum.TryParse(DefaultBoxScoreType, out type);
    }
}
