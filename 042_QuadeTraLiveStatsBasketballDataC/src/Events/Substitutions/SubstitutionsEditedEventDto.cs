/*
 * Reports edits to a substitution group covering both teams at once. For each team it gives the
 * added substitutions, the ids of deleted ones and the players on court, plus the group id and
 * game time. No constructor is declared, so every array stays null until it is set.
 */
using System;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.DataContracts.Events;

namespace QuadeTra.LiveStats.Basketball.DataContracts.Events.Substitutions;

[DataContract]
public sealed class SubstitutionsEditedEventDto : EventDto
{
    [DataMember(Name = "substitutionGroupId")]
    public Guid SubstitutionGroupId { get; set; }
    [DataMember(Name = "gameTime")]
    public GameActionTimeInfoDto GameTime { get; set; }
    [DataMember(Name = "team1AddedSubstitutions")]
    public PlayerSubstitutionDto[] Team1AddedSubstitutions { get; set; }
    [DataMember(Name = "team1DeletedSubstitutionIds")]
    public int[] Team1DeletedSubstitutionIds { get; set; }
    [DataMember(Name = "team2AddedSubstitutions")]
    public PlayerSubstitutionDto[] Team2AddedSubstitutions { get; set; }
    [DataMember(Name = "team2DeletedSubstitutionIds")]
    public int[] Team2DeletedSubstitutionIds { get; set; }
    [DataMember(Name = "team1PlayersOnCourt")]
    public long[] Team1PlayersOnCourt { get; set; }
    [DataMember(Name = "team2PlayersOnCourt")]
    public long[] Team2PlayersOnCourt { get; set; }
}
