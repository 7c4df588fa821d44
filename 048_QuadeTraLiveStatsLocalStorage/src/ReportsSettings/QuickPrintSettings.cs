/*
 * Serializable quick-print shortcut that binds a hot key to a report type name and a copy count.
 * The report type is stored as text and converted to a caller-chosen enum on demand.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.LocalStorage.ReportsSettings;

[DataContract]
public sealed class QuickPrintSettings
{
    public QuickPrintSettings(string hotKey, string reportType, int numberOfCopies)
    {
        HotKey = hotKey;
        ReportType = reportType;
        NumberOfCopies = numberOfCopies;
    }

    [DataMember]
    public string HotKey { get; set; }

    [DataMember]
    public string ReportType { get; set; }

    [DataMember]
    public int NumberOfCopies { get; set; } = 1;

    public QuickPrintSettings()
    {
    }

    /// <summary>
    /// Case-sensitive enum parse: null or unknown text gives false, and numeric text such as "2"
    /// parses even if no member has that value.
    /// </summary>
    public bool TryGetReportType<T>(out T reportType) where T : struct, Enum
    {
        return Enum.TryParse(ReportType, out reportType);
    }
}
