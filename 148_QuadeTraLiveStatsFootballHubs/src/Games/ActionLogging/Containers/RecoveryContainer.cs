/*
 * Holds at most one Recovery and exposes it to the shared container logic: its game time, its
 * actions, its team members and its model form. The constructor and RemoveAction keep the action's
 * Container back-link in step with this holder.
 */
using System;
using System.Collections.Generic;
using QuadeTra.LiveStats.Football.Hubs.Games.ActionLogging.Actions;
using QuadeTra.LiveStats.Football.Hubs.Games.Models;
using QuadeTra.LiveStats.Football.Hubs.Games.Models.Clocks;
using QuadeTra.LiveStats.Football.Hubs.Games.Models.Containers;

namespace QuadeTra.LiveStats.Football.Hubs.Games.ActionLogging.Containers;

internal class RecoveryContainer : GameActionContainer, ITeamMemberContainer
{
    public override GameTime GameTime => this.Recovery?.GameTime;

    /// <summary>
    /// Finished as soon as a recovery is held; after RemoveAction it reports false.
    /// </summary>
    public override bool IsWorkflowFinished => this.Recovery != null;

    public Recovery Recovery { get; private set; }

    public RecoveryContainer(Recovery recovery)
    {
        (this.Recovery = recovery).Container = this;
    }

    public override IEnumerable<GameAction> GetActions()
    {
        if (this.Recovery != null)
        {
            yield return this.Recovery;
        }
    }

    public override void RemoveAction(GameAction action)
    {
        // Ids are compared as nullable ints, so a recovery and an action that both lack an id also
        // match.
        if (this.Recovery != null && this.Recovery.Id == action.Id)
        {
            this.Recovery.Container = null;
            this.Recovery = null;
        }
    }

    public IEnumerable<TeamMemberRef> GetTeamMembers()
    {
        if (this.Recovery?.Injury != null)
        {
            // The player is reported only when an injury is attached.
            yield return TeamMemberRef.Player(this.Recovery.PlayerId, this.Recovery.TeamId);
        }
    }

    public bool? ShouldPlayerBeOnPitchBeforeAction(int playerId)
    {
        return true;
    }

    public override Models.Containers.ActionContainer ToModel()
    {
        var container = new Models.Containers.RecoveryContainer()
        {
            Type = ContainerType.Recovery,
            Recovery = this.Recovery
        };
        this.ToModel(container);
        return container;
    }
}
