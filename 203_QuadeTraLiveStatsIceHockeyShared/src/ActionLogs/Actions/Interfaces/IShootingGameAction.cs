/*
 * Common members of shot-like actions: the shots-on-goal change as a Score, the team and left team
 * ids, the optional shooter and the ice location.
 */
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Enums;
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Locations;
using System;

namespace QuadeTra.LiveStats.IceHockey.SharedAggregators.ActionLogs.Actions.Interfaces
{
    public interface IShootingGameAction : IGameAction, IIdentifiable<Guid>
    {
        Score ShotsOnGoalDelta { get; }
        TeamId TeamId { get; }
        TeamId LeftTeamId { get; }
        Guid? PlayerId { get; }
        IceLocation Location { get; }
    }
}
