/*
 * V2 team record: the V1 fields without TeamId, with an Id property placed last, and rosters and
 * id given non-null defaults.
 */
using System;
using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.LocalStorage.PreGameData.V2;

[DataContract]
public class Team
{
    [DataMember(Name = "name")]
    public EntityName Name { get; set; }

    [DataMember(Name = "shortName")]
    public EntityName ShortName { get; set; }

    [DataMember(Name = "shortCode")]
    public EntityName ShortCode { get; set; }

    [DataMember(Name = "country")]
    public Country Country { get; set; }

    [DataMember(Name = "color")]
    public string Color { get; set; }

    [DataMember(Name = "isHomeCompetitor")]
    public bool IsHomeCompetitor { get; set; }

    [DataMember(Name = "isExhibition")]
    public bool IsExhibition { get; set; }

    /// <summary>
    /// The rosters start as empty arrays, so a Team built in code can be enumerated without a null
    /// check, though a setter can still assign null.
    /// </summary>
    [DataMember(Name = "players")]
    public Player[] Players { get; set; } = Array.Empty<Player>();

    [DataMember(Name = "members")]
    public TeamMember[] Members { get; set; } = Array.Empty<TeamMember>();

    [DataMember(Name = "competitionStatistics")]
    public TeamStatistics CompetitionStatistics { get; set; }

    [DataMember(Name = "conferenceStatistics")]
    public TeamStatistics ConferenceStatistics { get; set; }

    /// <summary>
    /// Starts as a new instance rather than null.
    /// </summary>
    [DataMember(Name = "id")]
    public Id Id { get; set; } = new();
}
