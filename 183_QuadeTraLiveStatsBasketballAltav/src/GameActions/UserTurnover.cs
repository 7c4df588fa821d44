/*
 * A user-entered turnover with a subtype, court location, optional steal child and editable clock.
 * The static ValidateTurnoverType fixes which subtypes must, may not, or may optionally name a
 * player; the instance validators apply it by pairing either a candidate player with the current
 * type or a candidate type with the current player. A steal is allowed only for BadPass,
 * BallHandling and Other, and its player is checked against the opposing team. The steal is listed
 * as a child ahead of the base children and cleared when that child is removed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Extensions;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Domain.Events;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.GameActions
{
    internal sealed class UserTurnover : Turnover, IGameActionTimeEdit
    {
        /// <summary>
        /// Team is overridden to read this field, which SetTeam can change; the base class's
        /// auto-property keeps the constructor's team.
        /// </summary>
        private Team team;
        private readonly GameActionTime gameTime;

        public UserTurnover(int id, GameTime gameTime, Team team, CourtLocation location)
            : base(id, team)
        {
            Guard.ArgumentNotNull(gameTime, "gameTime");
            Guard.ArgumentNotNull(team, "team");
            this.gameTime = (GameActionTime)gameTime;
            this.team = team;
            Location = location;
        }

        public override GameTime GameTime
        {
            get { return gameTime; }
        }

        public ActionSubtype TurnoverType { get; set; }

        public override Team Team
        {
            get { return team; }
        }

        public override CourtLocation Location { get; set; }

        public Steal Steal { get; set; }

        public override bool ValidatePlayerId(int? playerId)
        {
            // The base check (active player, change flag) runs first, then the current type is
            // checked against whether a player is given: with TurnoverType Sec24 and candidate 12,
            // this throws TurnoverOfGivenTypeCannotBeAllocatedToPlayer.
            var result = base.ValidatePlayerId(playerId);
            ValidateTurnoverType(TurnoverType, playerId.HasValue);
            return result;
        }

        public bool ValidateTurnoverType(ActionSubtype turnoverType)
        {
            // Checks the candidate type against whether a player is already assigned, then returns
            // whether the type would change.
            ValidateTurnoverType(turnoverType, PlayerId.HasValue);
            return TurnoverType != turnoverType;
        }

        /// <summary>
        /// NOTE: In 17x stats this is meant to be state independent method.
        /// </summary>
        public static void ValidateTurnoverType(ActionSubtype turnoverType, bool allocatedToPlayer)
        {
            // Three groups: Offensive, Sec8 and Sec24 reject a player; the ball-handling and
            // violation types require one; None and Other accept either. Any other subtype raises
            // NotSupportedException.
            switch (turnoverType)
            {
                case ActionSubtype.Offensive:
                case ActionSubtype.Sec8:
                case ActionSubtype.Sec24:
                    if (allocatedToPlayer)
                        throw ErrorCode.TurnoverOfGivenTypeCannotBeAllocatedToPlayer.Exception(
                            String.Format(Properties.Resources.TurnoverOfGivenTypeCannotBeAllocatedToPlayer,turnoverType));
                    break;
                case ActionSubtype.OffensiveGoalTending:
                case ActionSubtype.BallHandling:
                case ActionSubtype.BadPass:
                case ActionSubtype.BackCourt:
                case ActionSubtype.DoubleDribble:
                case ActionSubtype.OutofBounds:
                case ActionSubtype.Travel:
                case ActionSubtype.Sec3:
                case ActionSubtype.Sec5:
                    if (!allocatedToPlayer)
                        throw ErrorCode.TurnoverOfGivenTypeMustBeAllocatedToPlayer.Exception(
                            String.Format(Properties.Resources.TurnoverOfGivenTypeMustBeAllocatedToPlayer,turnoverType));
                    break;
                case ActionSubtype.None:
                case ActionSubtype.Other:
                    break;
                default:
                    throw new NotSupportedException(String.Format(Properties.Resources.TurnoverTypeNotSupported,turnoverType));
            }
        }

        public static void ValidateTurnoverTypeSupportsSteal(ActionSubtype turnoverType)
        {
            // Only BadPass, BallHandling and Other can carry a steal; every other subtype is
            // reported through the CannotRegisterStealForTurnoverOfSpecifiedType error code.
            switch (turnoverType)
            {
                case ActionSubtype.BadPass:
                case ActionSubtype.BallHandling:
                case ActionSubtype.Other:
                    break;
                default:
                    ErrorCode.CannotRegisterStealForTurnoverOfSpecifiedType.Throw(
                        String.Format(Properties.Resources.CannotRegisterStealForTurnoverOfSpecifiedType,turnoverType));
                    break;
            }
        }

        public override IEnumerable<GameAction> GetChildren()
        {
            // The steal comes first, followed by the base class's children.
            return GetDeclaredChildren().Concat(base.GetChildren());
        }

        private IEnumerable<GameAction> GetDeclaredChildren()
        {
            if (Steal != null) yield return Steal;
        }

        public override void RemoveChild(GameAction gameAction)
        {
            base.RemoveChild(gameAction);
            // Reference comparison clears Steal only when the removed action is this steal.
            if (Steal == gameAction) Steal = null;
        }

        public void CheckStealCanBeAdded(int playerId)
        {
            // The turnover type is checked before the player, so an unsupported type is reported
            // even for an inactive player.
            ValidateTurnoverTypeSupportsSteal(TurnoverType);
            // The stealing player belongs to the opposing team, so activity is checked there.
            Team.Opponent.CheckPlayerIsActive(playerId);
        }

        public void SetTeam(Team theTeam)
        {
            Guard.ArgumentNotNull(theTeam, "theTeam");
            team = theTeam;
        }

        /// <summary>
        /// True if any attribute differs; location comparison is delegated to
        /// CourtLocation.AreLocationsDifferent and time equality requires CompareTo to return 0.
        /// </summary>
        public bool DoAttributesDiffer(TeamId teamId, GameTime time, int? playerId, CourtLocation courtLocation, ActionSubtype type)
        {
            return Team.Id != teamId ||
                   GameTime.CompareTo(time) != 0 ||
                   playerId != PlayerId ||
                   CourtLocation.AreLocationsDifferent(Location, courtLocation) ||
                   type != TurnoverType;
        }

        public void SetGameClockTime(TimeSpan value)
        {
            // As in TimeOut, the GameActionTime instance is kept and the call's result isn't
            // stored.
            gameTime.SetGameClockTime(value);
        }
    }
}
