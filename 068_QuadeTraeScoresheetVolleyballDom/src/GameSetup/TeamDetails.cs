/*
 * Describes one team in game setup: its identity, names and codes, colour, advantage, win and loss
 * records, staff list and team-level sanction flags. The team compares by value, and its equality
 * includes every staff member.
 */
using QuadeTra.LiveStats.Core;
using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameSetup;

public class TeamDetails : Equatable
{
    /// <summary>
    /// Defaults to Id.Empty(), so IsNew() holds until a LiveStats id is set.
    /// </summary>
    [DataMember(Name = "id")]
    public Id Id { get; set; } = Id.Empty();

    [DataMember(Name = "name")]
    public string? Name { get; set; }

    [DataMember(Name = "shortName")]
    public string? ShortName { get; set; }

    [DataMember(Name = "shortCode")]
    public string? ShortCode { get; set; }

    [DataMember(Name = "longCode")]
    public string? LongCode { get; set; }

    [DataMember(Name = "countryCode")]
    public string? CountryCode { get; set; }

    [DataMember(Name = "color")]
    public string? Color { get; set; }

    [DataMember(Name = "teamAdvantage")]
    public TeamAdvantage TeamAdvantage { get; set; }

    [DataMember(Name = "isExhibitionGame")]
    public bool IsExhibitionGame { get; set; }

    [DataMember(Name = "overallWins")]
    public int OverallWins { get; set; }

    [DataMember(Name = "overallLosses")]
    public int OverallLosses { get; set; }

    [DataMember(Name = "conferenceWins")]
    public int ConferenceWins { get; set; }

    [DataMember(Name = "conferenceLosses")]
    public int ConferenceLosses { get; set; }

    /// <summary>
    /// Starts empty rather than null, which GetEqualityComponents needs because it enumerates this
    /// list.
    /// </summary>
    [DataMember(Name = "staff")]
    public List<Staff> Staff { get; set; } = [];

    [DataMember(Name = "isTeamAssignedYellowCard")]
    public bool IsTeamAssignedYellowCard { get; set; }

    [DataMember(Name = "isTeamAssignedImproperRequestSanction")]
    public bool IsTeamAssignedImproperRequestSanction { get; set; }

    [DataMember(Name = "isTeamAssignedDelaySanction")]
    public bool IsTeamAssignedDelaySanction { get; set; }

    /// <summary>
    /// Yields the scalar properties first, then one component per staff member. Teams with
    /// different staff counts therefore produce component sequences of different lengths.
    /// </summary>
    protected override IEnumerable<object?> GetEqualityComponents()
    {
        yield return Id;
        yield return Name;
        yield return ShortName;
        yield return ShortCode;
        yield return LongCode;
        yield return CountryCode;
        yield return Color;
        yield return TeamAdvantage;
        yield return IsExhibitionGame;
        yield return OverallWins;
        yield return OverallLosses;
        yield return ConferenceWins;
        yield return ConferenceLosses;
        yield return IsTeamAssignedYellowCard;
        yield return IsTeamAssignedImproperRequestSanction;
        yield return IsTeamAssignedDelaySanction;

        // Sorting by LiveStatsId keeps list order out of equality: staff lists with ids [5, 2] and
        // [2, 5] yield the same sequence. OrderBy is stable, so members that share a LiveStatsId,
        // such as two new staff both at 0, keep their list order.
        foreach (var staff in Staff.OrderBy(x => x.Id.LiveStatsId))
        {
            yield return staff;
        }
    }
}
