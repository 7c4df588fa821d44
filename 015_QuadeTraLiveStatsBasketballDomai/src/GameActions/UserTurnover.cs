/*
 * A turnover entered by the user, with an editable team, game clock and subtype, and an optional
 * Steal child. Subtypes fall into three groups: those that must name a player, those that must
 * not, and those that allow either. The validators enforce this both when the player changes and
 * when the subtype changes. Only a few subtypes accept a steal, and the stealer must be active on
 * the opposing team. DoAttributesDiffer lets callers detect whether an edit changes anything.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Basketball.Domain.Extensions;
using QuadeTra.LiveStats.Basketball.Domain.Properties;

namespace QuadeTra.LiveStats.Basketball.Domain.GameActions
{
    internal sealed class UserTurnover : Turnover, IGameActionTimeEdit
    {
        /// <summary>
        /// Team is read from this field rather than the base property, so SetTeam can replace it.
        /// </summary>
        private Team _team;
        private GameTime _gameTime;
        public UserTurnover(int id, GameTime gameTime, Team team, CourtLocation location) : base(id, team)
        {
            Guard.ArgumentNotNull(gameTime, nameof(gameTime));
            Guard.ArgumentNotNull(team, nameof(team));
            _gameTime = gameTime;
            _team = team;
            Location = location;
        }

        public override GameTime GameTime => _gameTime;
        public ActionSubtypeDto TurnoverType { get; set; }
        public override Team Team => _team;
        public override CourtLocation Location { get; set; }
        public Steal Steal { get; set; }

        /// <summary>
        /// The base check runs first, then the current subtype is checked against the new
        /// allocation. For example, assigning an active player to a ShotClock turnover passes the
        /// base check, then throws because ShotClock must not name a player.
        /// </summary>
        public override bool ValidatePlayerId(long? playerId)
        {
            var res = base.ValidatePlayerId(playerId);
            ValidateTurnoverType(TurnoverType, playerId.HasValue);
            return res;
        }

        /// <summary>
        /// Checks a new subtype against the current player allocation and returns true only if it
        /// differs from the current subtype.
        /// </summary>
        public bool ValidateTurnoverType(ActionSubtypeDto turnoverType)
        {
            ValidateTurnoverType(turnoverType, PlayerId.HasValue);
            return TurnoverType != turnoverType;
        }

        /// <summary>
        /// Unknown subtypes throw NotSupportedException rather than a domain error code.
        /// </summary>
        public static void ValidateTurnoverType(ActionSubtypeDto turnoverType, bool allocatedToPlayer)
        {
            switch (turnoverType)
            {
                case ActionSubtypeDto.BackCourt:
                case ActionSubtypeDto.ThreePointViolation:
                case ActionSubtypeDto.OutofBounds:
                case ActionSubtypeDto.Travel:
                case ActionSubtypeDto.DoubleDribble:
                case ActionSubtypeDto.Illegalscreen:
                case ActionSubtypeDto.CarryingBallUp: 
                case ActionSubtypeDto.Sec3:
                case ActionSubtypeDto.Sec5:
                case ActionSubtypeDto.PlayerHung:
                case ActionSubtypeDto.ClearPathBackcourt:
                case ActionSubtypeDto.ClearPathFrontcourt:
                    if (!allocatedToPlayer)
                    {
                        throw ErrorCode.TurnoverOfGivenTypeMustBeAllocatedToPlayer.Exception(string.Format(Resources.TurnoverOfGivenTypeMustBeAllocatedToPlayer, turnoverType));
                    }
                    break;
                case ActionSubtypeDto.ShotClock:
                case ActionSubtypeDto.JumpBallViolation:
                case ActionSubtypeDto.LaneViolation:
                case ActionSubtypeDto.ClockError:
                    if (allocatedToPlayer)
                    {
                        throw ErrorCode.TurnoverOfGivenTypeCannotBeAllocatedToPlayer.Exception(string.Format(Resources.TurnoverOfGivenTypeCannotBeAllocatedToPlayer, turnoverType));
                    }
                    break;
                // None, BackCourtOther and Other accept either allocation.
                case ActionSubtypeDto.None:
                case ActionSubtypeDto.BackCourtOther:
                case ActionSubtypeDto.Other:
                    break;
                default:
                    throw new System.NotSupportedException(string.Format(Resources.TurnoverTypeNotSupported, turnoverType));
            }
        }

        /// <summary>
        /// Only DoubleDribble, CarryingBallUp, BackCourtOther and PlayerHung allow a steal; any
        /// other subtype, including None, fails.
        /// </summary>
        public static void ValidateTurnoverTypeSupportsSteal(ActionSubtypeDto turnoverType)
        {
            switch (turnoverType)
            {
                case ActionSubtypeDto.DoubleDribble:
                case ActionSubtypeDto.CarryingBallUp:
                case ActionSubtypeDto.BackCourtOther:
                case ActionSubtypeDto.PlayerHung:
                    break;
                default:
                    ErrorCode.CannotRegisterStealForTurnoverOfSpecifiedType.Throw(string.Format(Resources.CannotRegisterStealForTurnoverOfSpecifiedType, turnoverType));
                    break;
            }
        }

        /// <summary>
        /// The Steal, if present, precedes the base children.
        /// </summary>
        public override IEnumerable<GameAction> GetChildren()
        {
            return GetDeclaredChildren().Concat(base.GetChildren());
        }

        private IEnumerable<GameAction> GetDeclaredChildren()
        {
            if (Steal != null)
                yield return Steal;
        }

        /// <summary>
        /// Clears Steal only when it is the same instance as the removed action.
        /// </summary>
        public override void RemoveChild(GameAction gameAction)
        {
            base.RemoveChild(gameAction);
            if (Steal == gameAction)
                Steal = null;
        }

        /// <summary>
        /// The subtype must allow a steal before the player is checked. The stealer is checked as
        /// active on the opposing team, since the stealer plays for the other side.
        /// </summary>
        public void CheckStealCanBeAdded(long playerId)
        {
            ValidateTurnoverTypeSupportsSteal(TurnoverType);
            Team.Opponent.CheckPlayerIsActive(playerId);
        }

        public void SetTeam(Team theTeam)
        {
            Guard.ArgumentNotNull(theTeam, nameof(theTeam));
            _team = theTeam;
        }

        /// <summary>
        /// Returns true if any of team, time, player, location or subtype differs. Locations are
        /// compared through CourtLocation.AreLocationsDifferent.
        /// </summary>
        public bool DoAttributesDiffer(TeamIdDto teamId, GameTime time, long? playerId, CourtLocation courtLocation, ActionSubtypeDto type)
        {
            return !(Team.Id == teamId
                     && GameTime.CompareTo(time) == 0
                     && playerId == PlayerId
                     && !CourtLocation.AreLocationsDifferent(Location, courtLocation)
                     && type == TurnoverType);
        }

        /// <summary>
        /// Possession passes to the team that did not commit the turnover.
        /// </summary>
        public override TeamIdDto? GetBallPossession() => Team.Opponent.Id;

        public void SetGameClockTime(TimeSpan? value)
        {
            _gameTime = _gameTime.SetGameClockTime(value);
        }
    }
}
