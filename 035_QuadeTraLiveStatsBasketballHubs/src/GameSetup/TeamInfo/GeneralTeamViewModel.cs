/*
 * Describes one team in a game setup as a data contract: identity and names, colors, bench and
 * shooting sides, shirt set, win/loss counts, advantage, an exhibition flag and a separate set of
 * ids. Members with a Comparable attribute carry a DisplayKey. Colors, locations, shirt set,
 * counts, advantage and the exhibition flag have no such attribute. The identity and naming
 * members up to ShootingDirection are marked required. The later ones are optional.
 */
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Attributes;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Common;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Utils;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Hubs.GameSetup.TeamInfo;

[DataContract]
public class GeneralTeamViewModel : ComparableDetails
{
    [DataMember(IsRequired = true, Name = JsonKeys.Id)]
    [Comparable(Key = DisplayKey.TeamId)]
    public TeamIdDto Id { get; set; }

    [DataMember(IsRequired = true, Name = JsonKeys.Name)]
    [Comparable(Key = DisplayKey.TeamName)]
    public string? Name { get; set; }

    [DataMember(IsRequired = true, Name = JsonKeys.ShortName)]
    [Comparable(Key = DisplayKey.TeamShortName)]
    public string? ShortName { get; set; }

    [DataMember(IsRequired = true, Name = JsonKeys.LongCode)]
    [Comparable(Key = DisplayKey.TeamLongCode)]
    public string? LongCode { get; set; }

    [DataMember(IsRequired = true, Name = JsonKeys.ShortCode)]
    [Comparable(Key = DisplayKey.TeamShortCode)]
    public string? ShortCode { get; set; }

    /// <summary>
    /// Colors, bench location and shooting direction are required on input but have no Comparable
    /// key, unlike the naming members above.
    /// </summary>
    [DataMember(IsRequired = true, Name = JsonKeys.PrimaryColor)]
    public string? PrimaryColor { get; set; }

    [DataMember(IsRequired = true, Name = JsonKeys.SecondaryColor)]
    public string? SecondaryColor { get; set; }

    [DataMember(IsRequired = true, Name = JsonKeys.BenchLocation)]
    public LocationDto BenchLocation { get; set; }

    [DataMember(IsRequired = true, Name = JsonKeys.ShootingDirection)]
    public LocationDto ShootingDirection { get; set; }

    /// <summary>
    /// The three international-name members use literal keys and no IsRequired setting, so they
    /// default to optional.
    /// </summary>
    [DataMember(Name = "nameInternational")]
    [Comparable(Key = DisplayKey.TeamNameInternational)]
    public string? NameInternational { get; set; }

    [DataMember(Name = "shortNameInternational")]
    [Comparable(Key = DisplayKey.TeamShortNameInternational)]
    public string? ShortNameInternational { get; set; }

    [DataMember(Name = "codeInternational")]
    [Comparable(Key = DisplayKey.TeamCodeInternational)]
    public string? CodeInternational { get; set; }

    [DataMember(IsRequired = false, Name = JsonKeys.Website)]
    [Comparable(Key = DisplayKey.TeamWebsite)]
    public string? Website { get; set; }

    [DataMember(IsRequired = false, Name = JsonKeys.ShirtSet)]
    public ShirtSet ShirtSet { get; set; }

    /// <summary>
    /// These counts are optional ints, so a member missing from the input leaves them at 0 rather
    /// than null.
    /// </summary>
    [DataMember(IsRequired = false, Name = JsonKeys.CompetitionWins)]
    public int CompetitionWins { get; set; }

    [DataMember(IsRequired = false, Name = JsonKeys.CompetitionLosses)]
    public int CompetitionLosses { get; set; }

    [DataMember(IsRequired = false, Name = JsonKeys.ConferenceWins)]
    public int ConferenceWins { get; set; }

    [DataMember(IsRequired = false, Name = JsonKeys.ConferenceLosses)]
    public int ConferenceLosses { get; set; }

    [DataMember(IsRequired = false, Name = JsonKeys.TeamAdvantage)]
    public TeamAdvantage TeamAdvantage { get; set; }

    /// <summary>
    /// Uses a literal key and starts as false.
    /// </summary>
    [DataMember(Name = "isExhibitionGame")]
    public bool IsExhibitionGame { get; set; } = false;

    /// <summary>
    /// Kept apart from Id, which is a TeamIdDto; this IdViewModel is serialized under "dwhTeamId".
    /// When the constructor runs it starts empty (LiveStatsId 0, other ids null), so IsEmpty() on
    /// it is true until ids are set.
    /// </summary>
    [DataMember(IsRequired = false, Name = "dwhTeamId")]
    [Comparable(Key = DisplayKey.DwhTeamId)]
    public IdViewModel TeamId { get; set; } = new IdViewModel();
}
