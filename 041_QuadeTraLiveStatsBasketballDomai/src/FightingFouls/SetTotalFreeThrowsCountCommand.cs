/*
 * Sets two per-team free throw totals on the game action given by its id.
 */
using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Domain.Commands.FightingFouls;

[DataContract]
public sealed class SetTotalFreeThrowsCountCommand : GameActionCommand
{
    public SetTotalFreeThrowsCountCommand(Guid commandId, Guid correlationId, string fixtureId, int gameActionId,
        int team1Count, int team2Count) : base(commandId, correlationId, fixtureId, gameActionId)
    {
        Team1Count = team1Count;
        Team2Count = team2Count;
    }

    /// <summary>
    /// Team1Count and Team2Count are plain ints with no range check here, so zero or any other
    /// value passes through unchanged.
    /// </summary>
    [DataMember(IsRequired = true, Name = "team1Count")]
    public int Team1Count { get; set; }

    [DataMember(IsRequired = true, Name = "team2Count")]
    public int Team2Count { get; set; }
}
