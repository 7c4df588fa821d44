/*
 * Base type for recorded game actions. Each action has a game time, a team and a place in a
 * parent/child tree. The tree methods here describe a lone action with no parent and no children,
 * and subclasses override them to build trees. The class answers ordering questions against a
 * countdown clock, where a larger clock reading means earlier in the period. It also checks
 * whether a requested insert time fits between neighbouring actions. The removal hooks and the
 * ball possession query are empty defaults for subclasses to fill.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.Domain.GameActions;
using QuadeTra.LiveStats.Basketball.Domain.Properties;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.DataContracts.Events;
using QuadeTra.LiveStats.Domain;

namespace QuadeTra.LiveStats.Basketball.Domain;

internal abstract class GameAction : EntityBase<int>
{
    public abstract ActionType Type { get; }
    public abstract GameTime GameTime { get; }
    public abstract Team Team { get; }
        
    public void ValidateGameClockTime(TimeSpan gameClockTime)
    {
        Period.ValidateGameClockTime(gameClockTime);
    }

    /// <summary>
    /// The period in which the action occurs.
    /// </summary>
    public Period Period => GameTime.Period;

    public virtual GameAction GetParent()
    {
        return null;
    }

    public virtual IEnumerable<GameAction> GetChildren()
    {
        yield break;
    }

    public virtual void RemoveChild(GameAction gameAction)
    {
    }

    /// <summary>
    /// Depth-first pre-order walk: each child is yielded before its own descendants. For a child
    /// with one grandchild, the order is child, grandchild, then the next child.
    /// </summary>
    public IEnumerable<GameAction> GetDescendants()
    {
        foreach (GameAction child in GetChildren())
        {
            yield return child;

            foreach (GameAction c in child.GetDescendants())
            {
                yield return c;
            }
        }
    }

    public PlayerSetPair PlayersOnCourt { get; } = new PlayerSetPair();
    public ReadOnlySet<GameActionFlagDto> Flags { get; set; } = new();

    protected GameAction(int id) : base(id)
    {
    }

    /// <summary>
    /// The clock counts down, so with an InGameTime of 5:00, a gameTime of 3:00 gives true. A null
    /// InGameTime makes the lifted comparison false.
    /// </summary>
    public bool OccuredBefore(TimeSpan gameTime)
    {
        return gameTime < GameTime.InGameTime;
    }

    /// <summary>
    /// A later insert period is always enough. In the same period, the insert time needs a clock
    /// reading; without one the answer is false.
    /// </summary>
    public bool OccuredBefore(InsertTime insertTime)
    {
        if (insertTime.Period > Period)
        {
            return true;
        }
                
        return insertTime.Period == Period && insertTime.ClockTime.GameTime.HasValue && OccuredBefore(insertTime.ClockTime.GameTime.Value);
    }

    public bool OccuredAfter(TimeSpan gameTime)
    {
        return gameTime > GameTime.InGameTime;
    }
        
    /// <summary>
    /// Mirrors the InsertTime overload of OccuredBefore. An earlier insert period is enough;
    /// otherwise the period must match and the insert clock reading must be greater than this
    /// action's.
    /// </summary>
    public bool OccuredAfter(InsertTime insertTime)
    {
        if (insertTime.Period < Period)
        {
            return true;
        }

        return insertTime.Period == Period && insertTime.ClockTime.GameTime.HasValue && OccuredAfter(insertTime.ClockTime.GameTime.Value);
    }

    public bool OccuredAt(TimeSpan gameTime)
    {
        return GameTime.InGameTime == gameTime;
    }

    public virtual void ValidateRemoval()
    {
    }

    public virtual IEnumerable<EventDto> OnRemoving(string fixtureId)
    {
        yield break;
    }

    public virtual void OnApplyRemoval()
    {
    }

    public virtual IEnumerable<EventDto> OnRemoved(string fixtureId)
    {
        yield break;
    }

    public virtual TeamIdDto? GetBallPossession()
    {
        return null;
    }

    /// <summary>
    /// Does nothing when the action has no team or no player id.
    /// </summary>
    protected void CheckPlayerIsActive(long? playerId)
    {
        if (Team != null && playerId.HasValue)
        {
            Team.CheckPlayerIsActive(playerId.Value);
        }
    }

    /// <summary>
    /// Without a clock reading there is nothing to compare, so the insert passes. Otherwise the
    /// time must not fall after this action or before the previous one.
    /// </summary>
    public void ValidateInsertBeforeTime(InsertTime insertTime, GameAction previousAction)
    {
        if (!insertTime.ClockTime.GameTime.HasValue)
        {
            return;
        }

        if (OccuredBefore(insertTime))
        {
            throw Extensions.EnumExtensions.Exception(ErrorCode.SpecifiedGameTimeOccursAfterTargetAction, Resources.SpecifiedGameTimeOccursAfterTargetAction);
        }

        if (previousAction != null && previousAction.OccuredAfter(insertTime))
        {
            throw Extensions.EnumExtensions.Exception(ErrorCode.SpecifiedGameTimeOccursBeforePreviousAction, Resources.SpecifiedGameTimeOccursBeforePreviousAction);
        }
    }

    public void ValidateInsertAfterTime(InsertTime insertTime, GameAction nextPrimaryAction)
    {
        if (!insertTime.ClockTime.GameTime.HasValue)
        {
            return;
        }

        // The clock reading is first checked against the insert period itself, before any
        // comparison with actions.
        insertTime.Period.ValidateGameClockTime(insertTime.ClockTime.GameTime.Value);

        // The last time-editing descendant marks when this action really ended; with none, the action's
        // own time is used.
        GameAction latestAction = GetDescendants().LastOrDefault(item => item is IGameActionTimeEdit) ?? this;

        if (latestAction.OccuredAfter(insertTime))
        {
            throw Extensions.EnumExtensions.Exception(ErrorCode.SpecifiedGameTimeOccursBeforeTargetActionHasCompleted, Resources.SpecifiedGameTimeOccursBeforeTargetActionHasCompleted);
        }

        if (nextPrimaryAction != null && nextPrimaryAction.OccuredBefore(insertTime))
        {
            throw Extensions.EnumExtensions.Exception(ErrorCode.SpecifiedGameTimeOccursAfterNextPrimaryAction, Resources.SpecifiedGameTimeOccursAfterNextPrimaryAction);
        }
    }

    /// <summary>
    /// Flags has a public setter and may be set to null, which reads as not set.
    /// </summary>
    public bool IsFlagSet(GameActionFlagDto flag) => Flags?.Contains(flag) ?? false;
}
