/*
 * Models one player's field-goal attempt and the Assist and Rebound attached to it as child
 * actions. A made shot can take an assist but no rebound, and a missed shot can take a rebound but
 * no assist; the Check and Validate methods enforce this before callers attach children.
 * HandleMissingRebound looks at the action that follows the shot to decide whether the
 * MissingRebound flag should be added or cleared. It returns an event only when the flag actually
 * changes, and null otherwise. Team and game clock stay editable after creation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.Flagging;
using QuadeTra.LiveStats.Basketball.Domain.Extensions;
using QuadeTra.LiveStats.Basketball.Domain.Properties;
using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.Basketball.Domain.GameActions
{
    internal abstract class Shot : PlayerGameAction, IGameActionTimeEdit
    {
        /// <summary>
        /// Held in fields rather than read-only properties so SetTeam and SetGameClockTime can
        /// replace them after creation.
        /// </summary>
        private Team _team;
        private GameTime _gameTime;
        /// <summary>
        /// Foul subtypes that make HandleMissingRebound clear the MissingRebound flag instead of
        /// raising it. This applies when the next action is such a foul, or a free throw awarded
        /// for one.
        /// </summary>
        private readonly ActionSubtypeDto[] _fibaFoulSubtypesThatAwardsPossessionToShootingTeam = { ActionSubtypeDto.FoulFibaOff, ActionSubtypeDto.FoulOnFloorFibaOff};

        public abstract int ScoringPoints { get; }
        public override GameTime GameTime => _gameTime;
        public override Team Team => _team;
        public Assist Assist { get; set; }
        public bool Succeeded { get; set; }
        public bool IsFastBreak { get; set; }
        public bool IsSecondChance { get; set; }
        public bool IsFromTurnover { get; set; }

        public Rebound Rebound { get; set; }

        protected Shot(int id, GameTime gameTime, Team team, bool succeeded)
            : base(id)
        {
            Guard.ArgumentNotNull(gameTime, nameof(gameTime));
            Guard.ArgumentNotNull(team, nameof(team));
            _gameTime = gameTime;
            _team = team;
            Succeeded = succeeded;
        }

        public void SetGameClockTime(TimeSpan? value)
        {
            _gameTime = _gameTime.SetGameClockTime(value);
        }

        public void SetTeam(Team newTeam)
        {
            Guard.ArgumentNotNull(newTeam, nameof(newTeam));
            _team = newTeam;
        }

        /// <summary>
        /// Throws for a null id and requires the player to be active. Returns true only when the id
        /// differs from the current shooter, so callers can skip a change that does nothing.
        /// </summary>
        public override bool ValidatePlayerId(long? playerId)
        {
            if (playerId == null)
            {
                throw new ArgumentNullException(nameof(playerId));
            }
            CheckPlayerIsActive(playerId);
            return PlayerId != playerId;
        }

        /// <summary>
        /// Assist and Rebound come first, followed by whatever children the base action reports.
        /// </summary>
        public override IEnumerable<GameAction> GetChildren()
        {
            return GetDeclaredChildren().Concat(base.GetChildren());
        }

        private IEnumerable<GameAction> GetDeclaredChildren()
        {
            if (Assist != null)
                yield return Assist;
            if (Rebound != null)
                yield return Rebound;
        }

        /// <summary>
        /// Base removal runs first. The Assist or Rebound reference is then cleared only if it is
        /// the same instance, so removing an unrelated child leaves both in place.
        /// </summary>
        public override void RemoveChild(GameAction gameAction)
        {
            base.RemoveChild(gameAction);
            if (Assist == gameAction)
                Assist = null;
            if (Rebound == gameAction)
                Rebound = null;
        }

        /// <summary>
        /// Checks run in order: a missed shot fails first, then an existing assist, then the assist
        /// player's eligibility.
        /// </summary>
        public void CheckAssistCanBeAdded(long playerId)
        {
            if (!Succeeded)
            {
                ErrorCode.AssistCannotBeRegisteredForMissedShot.Throw(Resources.AssistCannotBeRegisteredForMissedShot);
            }
            if (Assist != null)
            {
                ErrorCode.AssistAlreadyRegisteredForSpecifiedShot.Throw(Resources.AssistAlreadyRegisteredForSpecifiedShot);
            }
            ValidateAssistPlayer(playerId);
        }

        public void ValidateAssistPlayer(long? assistPlayerId)
        {
            CheckPlayerIsActive(assistPlayerId);
            if (PlayerId == assistPlayerId)
            {
                ErrorCode.AssistCannotBeAwardedForThePlayerWhoMadeTheShot.Throw(Resources.AssistCannotBeAwaredForThePlayerWhoMadeTheShot);
            }
        }

        /// <summary>
        /// Mirrors the assist rule: only a missed shot with no rebound yet can take one. The clock
        /// is checked only when a value is supplied.
        /// </summary>
        public virtual void CheckReboundCanBeAdded(TimeSpan? gameClockTime, Team reboundTeam)
        {
            if (Succeeded)
            {
                throw ErrorCode.ReboundCannotBeRegisteredForMadeShot.Exception(Resources.ReboundCannotBeRegisteredForMadeShot);
            }
            if (Rebound != null)
            {
                ErrorCode.ReboundAlreadyRegisteredForSpecifiedShotAction.Throw(Resources.ReboundAlreadyRegisteredForSpecifiedShotAction);
            }
            if (gameClockTime.HasValue)
            {
                ValidateReboundClockTime(gameClockTime.Value);
            }
        }

        public void ValidateReboundClockTime(TimeSpan gameClock)
        {
            Period.ValidateGameClockTime(gameClock);
            if (OccuredAfter(gameClock))
            {
                throw ErrorCode.CannotRegisterReboundPriorToShot.Exception(Resources.CannotRegisterReboundPriorToShot);
            }
        }

        /// <summary>
        /// Rejects a rebound whose clock reading is greater than the shot's. With the shot at
        /// 05:30, a rebound at 05:40 throws, while 05:25 or 05:30 passes.
        /// </summary>
        public void ValidateReboundClockTime(TimeSpan fieldGoalClock, TimeSpan reboundClock)
        {
            Period.ValidateGameClockTime(reboundClock);
            if (fieldGoalClock < reboundClock)
            {
                throw ErrorCode.CannotRegisterReboundPriorToShot.Exception(Resources.CannotRegisterReboundPriorToShot);
            }
        }

        /// <summary>
        /// Each early exit clears the flag if it is set. The exits are: a made shot, a next action
        /// that is missing or in another period, a shot-clock turnover by the shooting team, one of
        /// the listed fouls or a free throw from one, or an attached rebound.
        /// </summary>
        public virtual GameActionsFlagsModifiedEventDto HandleMissingRebound(string fixtureId, GameAction nextAction)
        {
            if (Succeeded)
            {
                return RemoveMissingReboundFlag(fixtureId);
            }

            if (nextAction?.GameTime?.Period != GameTime.Period)
            {
                return RemoveMissingReboundFlag(fixtureId);
            }

            if (nextAction is UserTurnover turnover && turnover.TurnoverType == ActionSubtypeDto.ShotClock && turnover.Team.Id == _team.Id)
            {
                return RemoveMissingReboundFlag(fixtureId);
            }

            if (nextAction is Foul foul && foul.FoulType.In(_fibaFoulSubtypesThatAwardsPossessionToShootingTeam))
            {
                return RemoveMissingReboundFlag(fixtureId);
            }

            if (nextAction is FreeThrow freeThrow && freeThrow.Foul != null && freeThrow.Foul.FoulType.In(_fibaFoulSubtypesThatAwardsPossessionToShootingTeam))
            {
                return RemoveMissingReboundFlag(fixtureId);
            }

            if (Rebound != null)
            {
                return RemoveMissingReboundFlag(fixtureId);
            }

            // Reached only by a missed shot with no rebound, followed in the same period by none
            // of the excusing actions. The flag is added once, and a repeat call returns null.
            if (!IsFlagSet(GameActionFlagDto.MissingRebound))
            {
                return new GameActionsFlagsModifiedEventDto(fixtureId, new[] { new GameActionFlagsDto(Id, Flags.Add(GameActionFlagDto.MissingRebound)) });
            }

            return null;
        }

        private GameActionsFlagsModifiedEventDto RemoveMissingReboundFlag(string fixtureId)
        {
            if (!IsFlagSet(GameActionFlagDto.MissingRebound))
            {
                return null;
            }
            return new GameActionsFlagsModifiedEventDto(fixtureId, new[] { new GameActionFlagsDto(Id, Flags.Remove(GameActionFlagDto.MissingRebound)) });
        }

        /// <summary>
        /// A made shot hands the ball to the opponent. A missed one leaves possession Unspecified
        /// until a rebound decides it.
        /// </summary>
        public override TeamIdDto? GetBallPossession() => Succeeded ? Team.Opponent.Id : TeamIdDto.Unspecified;
    }
}
