/*
 * Announces substitutions for both teams inserted at a relative position under one group id,
 * giving each team's player substitutions and players on court. No constructor is declared, so
 * properties are filled through their setters and the arrays are null until assigned.
 */
using System;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.DataContracts.Events;

namespace QuadeTra.LiveStats.Basketball.DataContracts.Events.Substitutions;

[DataContract]
public sealed class SubstitutionsInsertedEventDto : EventDto
{
    [DataMember(Name = "position")]
    public GameActionRelativePositionDto Position { get; set; }
    [DataMember(Name = "substitutionGroupId")]
    public Guid SubstitutionGroupId { get; set; }
    [DataMember(Name = "gameTime")]
    public GameActionTimeInfoDto GameTime { get; set; }
    [DataMember(Name = "team1PlayerSubstitutions")]
    public PlayerSubstitutionDto[] Team1PlayerSubstitutions { get; set; }
    [DataMember(Name = "team2PlayerSubstitutions")]
    public PlayerSubstitutionDto[] Team2PlayerSubstitutions { get; set; }
    [DataMember(Name = "team1PlayersOnCourt")]
    public long[] Team1PlayersOnCourt { get; set; }
    [DataMember(Name = "team2PlayersOnCourt")]
    public long[] Team2PlayersOnCourt { get; set; }
}
