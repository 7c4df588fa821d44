/*
 * Base type for recorded game actions. Subclasses supply the time, team and type, and the period,
 * the time checks and the insert checks all come from GameTime. The virtual parent and child hooks
 * default to a single action with no group, and GetDescendants walks whatever tree a subclass
 * builds. A larger clock value counts as earlier here, the same ordering GameTime.CompareTo uses
 * within one period.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using QuadeTra.LiveStats.Basketball.Altavel.Domain.Commands;
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Extensions;
using QuadeTra.LiveStats.Basketball.Altavel.Domain.GameActions;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Domain.Events;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain
{
    abstract class GameAction : EntityBase<int>
    {
        public void ValidateGameClockTime(TimeSpan gameClockTime)
        {
            Period.ValidateGameClockTime(gameClockTime);
        }
 
        /// <summary>
        /// Read through GameTime on every call, so a subclass whose GameTime is null fails here and
        /// in every validator below.
        /// </summary>
        public Period Period
        {
            get { return GameTime.Period; }
        }

        public abstract ActionType Type { get; }    

        public abstract GameTime GameTime { get; }

        public abstract Team Team { get; }
 
        // GetParent and GetChildren are used to represent groups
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
        /// Depth-first, parent before its own children: for children B1 (with child X) and B3 it
        /// yields B1, X, B3.
        /// </summary>
        public IEnumerable<GameAction> GetDescendants()
        {
            foreach (var child in GetChildren())
            {
                yield return child;
                foreach (var descendantChild in child.GetDescendants())
                {
                    yield return descendantChild;
                }
            }
        }

        public PlayerSetPair PlayersOnCourt { get; } = new PlayerSetPair();
        /// <summary>
        /// Settable and may be assigned null; IsFlagSet treats null as "not set".
        /// </summary>
        public ReadOnlySet<GameActionFlag> Flags { get; set; } = new ReadOnlySet<GameActionFlag>();

        protected GameAction(int id) : base(id)
        {
            
        }

        /// <summary>
        /// With a countdown-style clock, an action at 05:00 occurred before 04:00, so
        /// OccuredBefore(04:00) is true.
        /// </summary>
        public bool OccuredBefore(TimeSpan gameTime)
        {
            return GameTime.InGameTime > gameTime;
        }

        public bool OccuredAfter(TimeSpan gameTime)
        {
            return GameTime.InGameTime < gameTime;
        }

        public bool OccuredAt(TimeSpan gameTime)
        {
            return GameTime.InGameTime == gameTime;
        }

        public virtual void ValidateRemoval()
        {
        }

        public virtual IEnumerable<Event> OnRemoving(string fixtureId)
        {
            yield break;
        }

        public virtual void OnApplyRemoval()
        {
        }

        public virtual IEnumerable<Event> OnRemoved(string fixtureId)
        {
            yield break;
        }

        public virtual TeamId? GetBallPosession()
        {
            return null;
        }

        /// <summary>
        /// Does nothing when the action has no team or no player id.
        /// </summary>
        protected void CheckPlayerIsActive(int? playerId)
        {
            if (Team != null && playerId.HasValue)
            {
                Team.CheckPlayerIsActive(playerId.Value);
            }
        }

        /// <summary>
        /// The new clock time must lie between the previous action and this one. For example, with
        /// the previous action at 05:20 and this one at 05:00, 05:10 passes, 04:30 fails the first
        /// check and 05:30 fails the second. A previous action in another period is not checked.
        /// </summary>
        public void ValidateInsertBeforeTime(ClockTime clockTime, GameAction previousAction)
        {
            Period.ValidateGameClockTime(clockTime.GameTime);

            if (OccuredBefore(clockTime.GameTime))
            {
                throw ErrorCode.SpecifiedGameTimeOccursAfterTargetAction.Exception(Properties.Resources.SpecifiedGameTimeOccursAfterTargetAction);
            }

            if (previousAction != null && previousAction.Period == Period && previousAction.OccuredAfter(clockTime.GameTime))
            {
                throw ErrorCode.SpecifiedGameTimeOccursBeforePreviousAction.Exception(Properties.Resources.SpecifiedGameTimeOccursBeforePreviousAction);
            }
        }

        public void ValidateInsertAfterTime(ClockTime clockTime, GameAction nextPrimaryAction)
        {
            Period.ValidateGameClockTime(clockTime.GameTime);

            // Only direct children that implement IGameActionTimeEdit count; with none, the action
            // itself is the bound, so the new time must not be after the group finishes.
            var lastChild = this.GetChildren().LastOrDefault(item => item is IGameActionTimeEdit) ?? this;
            if (lastChild.OccuredAfter(clockTime.GameTime))
            {
                throw ErrorCode.SpecifiedGameTimeOccursBeforeTargetActionHasCompleted.Exception(Properties.Resources.SpecifiedGameTimeOccursBeforeTargetActionHasCompleted);
            }

            // The new time must not be later than the next primary action in the same period,
            // meaning its clock value cannot be below that action's value.
            if(nextPrimaryAction != null && nextPrimaryAction.Period == Period && nextPrimaryAction.OccuredBefore(clockTime.GameTime))
            {
                throw ErrorCode.SpecifiedGameTimeOccursAfterNextPrimaryAction.Exception(Properties.Resources.SpecifiedGameTimeOccursAfterNextPrimaryAction);
            }
        }

        public bool IsFlagSet(GameActionFlag flag)
        {
            return Flags?.Contains(flag) == true;
        }

        /// <summary>
        /// Mutable holder for an immutable GameTime: each change swaps in a new GameTime, so
        /// SetGameClockTime validates against the period and AdjustGameClockTime rejects a negative
        /// result. Converting a null holder to GameTime throws, and converting from GameTime goes
        /// through Guard.ArgumentNotNull.
        /// </summary>
        protected class GameActionTime
        {
            public GameTime GameTime { get; private set; }

            public GameActionTime(GameTime gameTime)
            {
                Guard.ArgumentNotNull(gameTime, nameof(gameTime));
                GameTime = gameTime;
            }
            public void SetGameClockTime(TimeSpan value)
            {
                GameTime = GameTime.SetGameClockTime(value);
            }

            public void AdjustGameClockTime(TimeSpan offset)
            {
                GameTime = GameTime.AdjustGameClockTimeBy(offset);
            }

            public static implicit operator GameTime(GameActionTime instance)
            {
                return instance.GameTime;
            }

            public static implicit operator GameActionTime(GameTime gameTime)
            {
                return new GameActionTime(gameTime);
            }
        }
    }
}
