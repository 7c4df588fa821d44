/*
 * Descriptive details of one game: number, competition, scheduled time, venue location,
 * attendance, court, conference and neutral-venue flags, phase and gender.
 */
using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.Setup;

[DataContract]
public class GameDetails
{
    [DataMember(Name = "number")]
    public int? Number { get; set; }

    [DataMember(Name = "competitionName")]
    public string CompetitionName { get; set; }

    [DataMember(Name = "scheduledOn")]
    public DateTime ScheduledOn { get; set; }

    [DataMember(Name = "venue")]
    public string Venue { get; set; }

    [DataMember(Name = "city")]
    public string City { get; set; }

    [DataMember(Name = "attendance")]
    public int? Attendance { get; set; }

    [DataMember(Name = "court")]
    public string Court { get; set; }

    /// <summary>
    /// Serialized as country although the property is CountryCode; likewise phase below maps to
    /// PhaseName, so renaming either property leaves the wire name unchanged.
    /// </summary>
    [DataMember(Name = "country")]
    public string CountryCode { get; set; }

    [DataMember(Name = "isConferenceGame")]
    public bool IsConferenceGame { get; set; }

    [DataMember(Name = "isNeutralVenue")]
    public bool IsNeutralVenue { get; set; }

    [DataMember(Name = "phase")]
    public string PhaseName { get; set; }
    
    [DataMember(Name = "gender")]
    public Gender Gender {get;set;}
}
