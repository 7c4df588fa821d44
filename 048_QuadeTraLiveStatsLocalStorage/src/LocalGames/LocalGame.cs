/*
 * Serializable record of one locally kept game: fixture and stream identifiers, kind, state, team
 * names, codes and scores, archive time and statistician data. Setup and sport data are stored as
 * indented JSON strings and reached through generic get and set helpers that use Newtonsoft.Json.
 * Each get deserializes a new object, so changes to it only persist after passing it back through
 * the matching set method.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Models;
using Newtonsoft.Json;

namespace QuadeTra.LiveStats.LocalStorage.LocalGames;

[DataContract]
public sealed class LocalGame
{
    /// <summary>
    /// Returns null when SetupData is unset; otherwise deserializes it without explicit serializer
    /// settings on every call.
    /// </summary>
    public T? GetSetupData<T>() where T : class
    {
        if (SetupData != null)
        {
            return JsonConvert.DeserializeObject<T>(SetupData);
        }

        return null;
    }

    /// <summary>
    /// Use this, only if you really need to use different serialization settings. E.g. during migration
    /// </summary>
    public T? GetSetupData<T>(JsonSerializerSettings settings) where T : class
    {
        if (SetupData != null)
        {
            return JsonConvert.DeserializeObject<T>(SetupData, settings);
        }

        return null;
    }

    /// <summary>
    /// Only SetupData changes here, and SetupDataVersion keeps whatever value it already had.
    /// </summary>
    public void SetSetupData<T>(T setupData) where T : class
    {
        SetupData = JsonConvert.SerializeObject(setupData, Formatting.Indented);
    }

    /// <summary>
    /// Use this, only if you really need to use different serialization settings. E.g. during migration
    /// </summary>
    public void SetSetupData<T>(T setupData, string version, JsonSerializerSettings settings) where T : class
    {
        SetupData = JsonConvert.SerializeObject(setupData, Formatting.Indented, settings);
        // Unlike the simpler overload, this one also records the version the data was written
        // with.
        SetupDataVersion = version;
    }

    /// <summary>
    /// Returns null when SportData is unset; otherwise deserializes a new object on every call.
    /// </summary>
    public T? GetSportData<T>() where T : class
    {
        if (SportData != null)
        {
            return JsonConvert.DeserializeObject<T>(SportData);
        }

        return null;
    }

    public void SetSportData<T>(T sportData) where T : class
    {
        SportData = JsonConvert.SerializeObject(sportData, Formatting.Indented);
    }

    /// <summary>
    /// Derived from ArchivedTime and not serialized itself: a game counts as archived exactly when
    /// an archive time is set.
    /// </summary>
    public bool IsArchived => ArchivedTime != null;

    /// <summary>
    /// The required members FixtureId, LastUpdatedAtUtc, StreamKey and GameKind must be set by any
    /// object initializer, and IsRequired makes them mandatory in the data contract too.
    /// </summary>
    [DataMember(IsRequired = true)]
    public required string FixtureId { get; set; }

    [DataMember(IsRequired = true)]
    public required DateTime LastUpdatedAtUtc { get; set; }

    [DataMember]
    public DateTime? RemoteGameLastUpdatedAtUtc { get; set; }

    [DataMember]
    public bool IsPostGameEdit { get; set; }

    [DataMember(IsRequired = true)]
    public required string StreamKey { get; set; }

    [DataMember]
    public bool IsReStreaming { get; set; }

    [DataMember]
    public bool IsGameTakeover { get; set; }

    [DataMember(IsRequired = true)]
    public required GameKind GameKind { get; set; }

    [DataMember]
    public PrematchProvider? PrematchProvider { get; set; }

    /// <summary>
    /// Holds the JSON text written by SetSetupData; SetupDataVersion records which format it
    /// follows only when the versioned overload wrote it.
    /// </summary>
    [DataMember]
    public string? SetupData { get; set; }

    [DataMember]
    public string? SetupDataVersion { get; set; }

    [DataMember]
    public string? GameId { get; set; }

    [DataMember]
    public string? CompetitionName { get; set; }

    [DataMember]
    public DateTime? ScheduledDate { get; set; }

    [DataMember]
    public string? TeamOneName { get; set; }

    [DataMember]
    public string? TeamTwoName { get; set; }

    [DataMember]
    public string? TeamOneCode { get; set; }

    [DataMember]
    public string? TeamTwoCode { get; set; }

    [DataMember]
    public int TeamOneScore { get; set; }

    [DataMember]
    public int TeamTwoScore { get; set; }

    [DataMember]
    public DateTime? ArchivedTime { get; set; }

    [DataMember]
    public NamesFormat UiNamesFormat { get; set; }

    [DataMember]
    public GameState GameState { get; set; }

    [DataMember]
    public string? SportData { get; set; }

    [DataMember]
    public StatisticianData? StatisticianData { get; set; }

    [DataMember]
    public string? ApplicationVersion { get; set; }
}
