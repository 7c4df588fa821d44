/*
 * Wraps a single Shot so the container logic can read its game time, list it, drop it, report its
 * player and build a model. Completion is decided by IsDataComplete. Removing the shot by id also
 * clears its back-link to this container.
 */
using System;
using System.Collections.Generic;
using QuadeTra.LiveStats.Football.Hubs.Games.ActionLogging.Actions;
using QuadeTra.LiveStats.Football.Hubs.Games.Models;
using QuadeTra.LiveStats.Football.Hubs.Games.Models.Clocks;
using QuadeTra.LiveStats.Football.Hubs.Games.Models.Containers;

namespace QuadeTra.LiveStats.Football.Hubs.Games.ActionLogging.Containers;

internal sealed class ShotContainer : GameActionContainer, ITeamMemberContainer
{
    public override GameTime GameTime => this.Shot?.GameTime;
    public override bool IsWorkflowFinished => IsDataComplete();

    public Shot Shot { get; private set; }

    public override IEnumerable<GameAction> GetActions()
    {
        if (this.Shot != null)
        {
            yield return this.Shot;
        }
    }

    public override void RemoveAction(GameAction action)
    {
        if (this.Shot != null && this.Shot.Id == action.Id)
        {
            this.Shot.Container = null;
            this.Shot = null;
        }
    }

    /// <summary>
    /// Assigns the shot and points its Container at this holder in one step; a null shot makes the
    /// member access throw NullReferenceException.
    /// </summary>
    internal ShotContainer(Shot shot)
    {
        (this.Shot = shot).Container = this;
    }

    public IEnumerable<TeamMemberRef> GetTeamMembers()
    {
        // With no shot or no player id nothing is yielded, so the sequence may be empty.
        int? playerId = this.Shot?.PlayerId;
        if (playerId.HasValue)
        {
            yield return TeamMemberRef.Player(playerId.Value, this.Shot.TeamId);
        }
    }

    public bool? ShouldPlayerBeOnPitchBeforeAction(int playerId)
    {
        return true;
    }

    public override Models.Containers.ActionContainer ToModel()
    {
        var container = new Models.Containers.ShotContainer
        {
            Type = ContainerType.Shot,
            Shot = this.Shot
        };
        this.ToModel(container);
        return container;
    }
}
