/*
 * Describes one game's number, competition, schedule, venue, attendance, gender and phase as a
 * serializable value compared by content.
 */
using QuadeTra.LiveStats.Core;
using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameSetup;

[DataContract]
public class GameDetails : Equatable
{
    [DataMember(Name = "number")]
    public int? Number { get; set; }

    [DataMember(Name = "competitionName")]
    public string? CompetitionName { get; set; }

    [DataMember(Name = "scheduledOn")]
    public DateTime ScheduledOn { get; set; }

    [DataMember(Name = "venue")]
    public string? Venue { get; set; }

    [DataMember(Name = "city")]
    public string? City { get; set; }

    [DataMember(Name = "attendance")]
    public int Attendance { get; set; }

    [DataMember(Name = "court")]
    public string? Court { get; set; }

    [DataMember(Name = "countryCode")]
    public string? CountryCode { get; set; }

    [DataMember(Name = "isConferenceGame")]
    public bool IsConferenceGame { get; set; }

    [DataMember(Name = "isNeutralVenue")]
    public bool IsNeutralVenue { get; set; }

    [DataMember(Name = "phaseName")]
    public string? PhaseName { get; set; }
    
    [DataMember(Name = "gender")]
    public Gender Gender { get; set; }

    /// <summary>
    /// Supplies all twelve serialized properties in declaration order as the equality components. A
    /// change to any one of them, such as Attendance, or Number going from null to a value, makes
    /// two details differ. A property added later stays out of equality until it is yielded here.
    /// </summary>
    protected override IEnumerable<object?> GetEqualityComponents()
    {
        yield return Number;
        yield return CompetitionName;
        yield return ScheduledOn;
        yield return Venue;
        yield return City;
        yield return Attendance;
        yield return Court;
        yield return CountryCode;
        yield return IsConferenceGame;
        yield return IsNeutralVenue;
        yield return PhaseName;
        yield return Gender;
    }
}
