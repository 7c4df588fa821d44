/*
 * Registers substitutions for both teams at one game time under a shared group id, with each
 * team's substitutions and players on court. Unlike the inserted variant it has no position, and
 * because only the implicit constructor exists, all arrays stay null until set.
 */
using System;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.DataContracts.Events;

namespace QuadeTra.LiveStats.Basketball.DataContracts.Events.Substitutions;

[DataContract]
public sealed class SubstitutionsRegisteredEventDto : EventDto
{
    [DataMember(Name = "gameTime")]
    public GameActionTimeInfoDto GameTime { get; set; }
    [DataMember(Name = "substitutionGroupId")]
    public Guid SubstitutionGroupId { get; set; }
    [DataMember(Name = "team1PlayerSubstitutions")]
    public PlayerSubstitutionDto[] Team1PlayerSubstitutions { get; set; }
    [DataMember(Name = "team1PlayersOnCourt")]
    public long[] Team1PlayersOnCourt { get; set; }
    [DataMember(Name = "team2PlayerSubstitutions")]
    public PlayerSubstitutionDto[] Team2PlayerSubstitutions { get; set; }
    [DataMember(Name = "team2PlayersOnCourt")]
    public long[] Team2PlayersOnCourt { get; set; }
}
