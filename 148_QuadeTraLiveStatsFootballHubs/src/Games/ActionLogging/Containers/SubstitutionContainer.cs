/*
 * Wraps a single Substitution and reports the two players it moves, the one leaving and the one
 * coming on, both from the substitution's team. It tells the pitch-presence logic which of them
 * must be on the pitch before the action. The workflow counts as finished only once the
 * substitution is confirmed and both players are known.
 */
using System;
using System.Collections.Generic;
using QuadeTra.LiveStats.Football.Hubs.Games.ActionLogging.Actions;
using QuadeTra.LiveStats.Football.Hubs.Games.Models;
using QuadeTra.LiveStats.Football.Hubs.Games.Models.Clocks;
using QuadeTra.LiveStats.Football.Hubs.Games.Models.Containers;

namespace QuadeTra.LiveStats.Football.Hubs.Games.ActionLogging.Containers;

internal sealed class SubstitutionContainer : GameActionContainer, ITeamMemberContainer
{
    public Substitution Substitution { get; private set; }

    public override GameTime GameTime => this.Substitution?.GameTime;

    public override bool IsWorkflowFinished
    {
        get
        {
            // A null substitution short-circuits to false before any of its fields are read.
            return this.Substitution != null &&
                   this.Substitution.IsConfirmed &&
                   this.Substitution.InPlayerId != null &&
                   this.Substitution.OutPlayerId != null;
        }
    }

    public override IEnumerable<GameAction> GetActions()
    {
        if (this.Substitution != null)
        {
            yield return this.Substitution;
        }
    }

    public override void RemoveAction(GameAction action)
    {
        if (this.Substitution != null && this.Substitution.Id == action.Id)
        {
            this.Substitution.Container = null;
            this.Substitution = null;
        }
    }

    public SubstitutionContainer(Substitution substitution)
    {
        (this.Substitution = substitution).Container = this;
    }

    public IEnumerable<TeamMemberRef> GetTeamMembers()
    {
        // The out player is yielded before the in player, and either is skipped while its id is
        // unset.
        if (this.Substitution?.OutPlayerId != null)
        {
            yield return TeamMemberRef.Player(this.Substitution.OutPlayerId.Value, this.Substitution.TeamId);
        }
        if (this.Substitution?.InPlayerId != null)
        {
            yield return TeamMemberRef.Player(this.Substitution.InPlayerId.Value, this.Substitution.TeamId);
        }
    }

    public bool? ShouldPlayerBeOnPitchBeforeAction(int playerId)
    {
        // Example with out 7 and in 12: player 7 gives true, 12 gives false, and any other id
        // falls through to null. If both ids were equal, the out check wins and true is returned.
        if (this.Substitution.OutPlayerId == playerId)
        {
            return true;
        }
        if (this.Substitution.InPlayerId == playerId)
        {
            return false;
        }

        // reason: don't affect play - don't care about participation in this action
        return null;
    }

    public override Models.Containers.ActionContainer ToModel()
    {
        var container = new Models.Containers.SubstitutionContainer()
        {
            Type = ContainerType.Substitution,
            Substitution = this.Substitution
        };
        this.ToModel(container);
        return container;
    }
}
