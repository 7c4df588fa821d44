/*
 * Serializable per-fixture, per-report-type settings: the settings body is JSON text, and Key is
 * built once from the fixture id and report type. GetSettings deserializes that JSON into a
 * caller-chosen type, and TryGetReportType converts the type name to an enum.
 */
using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace QuadeTra.LiveStats.LocalStorage.ReportsSettings;

[DataContract]
public sealed class ReportSettings
{
    public ReportSettings(string fixtureId, string reportType, string settings)
    {
        FixtureId = fixtureId;
        ReportType = reportType;
        Settings = settings;

        // Key is computed only here; assigning FixtureId or ReportType later does not refresh it.
        Key = ConstructKey(fixtureId, reportType);
    }

    [DataMember]
    public string Key { get; set; }

    [DataMember]
    public string FixtureId { get; set; }

    [DataMember]
    public string ReportType { get; set; }

    [DataMember]
    public string Settings { get; set; }

    /// <summary>
    /// Deserializes the stored JSON into a new object on each call.
    /// </summary>
    public T GetSettings<T>() where T : class
    {
        return JsonConvert.DeserializeObject<T>(Settings);
    }

    public bool TryGetReportType<T>(out T reportType) where T : struct, Enum
    {
        // Same parse rules as the quick-print variant: case-sensitive, with numeric text accepted.
        return Enum.TryParse(ReportType, out reportType);
    }

    /// <summary>
    /// Joins the two values with a hyphen, so "F1" and "BoxScore" give "F1-BoxScore".
    /// </summary>
    public static string ConstructKey(string fixtureId, string reportType)
    {
        return $"{fixtureId}-{reportType}";
    }
}
