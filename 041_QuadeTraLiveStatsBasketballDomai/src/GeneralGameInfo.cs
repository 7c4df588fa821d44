/*
 * Descriptive details of a game. Every member is optional on the wire and none is validated.
 */
using QuadeTra.LiveStats.Basketball.DataContracts;
using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Domain.Commands;

[DataContract]
public class GeneralGameInfo
{
    [DataMember]
    public string Number { get; set; }

    [DataMember]
    public string CompetitionName { get; set; }

    [DataMember]
    public string CompetitionNameInternational { get; set; }

    [DataMember]
    public DateTime? ScheduledOn { get; set; }

    [DataMember]
    public TimeSpan? TimeZone { get; set; }

    [DataMember]
    public string Country { get; set; }

    [DataMember]
    public string City { get; set; }

    [DataMember]
    public string Venue { get; set; }

    [DataMember]
    public string VenueNameInternational { get; set; }

    [DataMember]
    public string Court { get; set; }

    /// <summary>
    /// A plain int, so an absent value deserializes as 0 and cannot be told apart from a real zero.
    /// </summary>
    [DataMember]
    public int SpectatorsCount { get; set; }

    [DataMember]
    public Gender Gender { get; set; }

    [DataMember]
    public string LeagueAbbreviation { get; set; }

    [DataMember]
    public bool? IsConferenceGame { get; set; }

    [DataMember]
    public bool? IsNeutralVenue { get; set; }

    [DataMember]
    public GameTypeDto GameType { get; set; }

    [DataMember]
    public CourtTypeDto? CourtType { get; set; }

    /// <summary>
    /// Initialized so Id is never null after construction. A fresh Id has LiveStatsId 0, so IsNew()
    /// returns true until a real value is assigned.
    /// </summary>
    [DataMember]
    public Id Id { get; set; } = new();
}
