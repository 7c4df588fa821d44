/*
 * Models a foul committed by a team or player, together with its optional fouled-on action and
 * offensive-foul turnover. Its clock time can be edited in place through a shared time object, and
 * its team can be reassigned. Static rules cover the free-throw count, foul types that cannot be
 * given to a player and foul types that cannot name a fouled player. These rules run before an
 * edit is applied. The instance ValidateXxx methods report whether the new value differs from the
 * current one. After a foul, possession goes to the opposing team.
 */
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Extensions;
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Properties;
using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.GameActions
{
    internal sealed class Foul : PlayerGameAction, IGameActionTimeEdit, IGameActionWithLocation
    {
        private Team team;
        /// <summary>
        /// Kept as GameActionTime so SetGameClockTime can change the same time object the GameTime
        /// property returns.
        /// </summary>
        private readonly GameActionTime gameTime;

        public override GameTime GameTime => gameTime;

        public override ActionType Type => ActionType.Foul;

        public ActionSubtype FoulType { get; set; }

        public int AwardedFreeThrowCount { get; set; }

        public override Team Team => team;

        public FoulOn FoulOn { get; set; }

        public OffensiveFoulTurnover Turnover { get; set; }

        /// <summary>
        /// Location on the court where the foul was committed. 
        /// </summary>
        public CourtLocation Location { get; set; }

        public bool IsInPossession { get; }

        /// <summary>
        /// Time and team are required. Location is stored without a null check. The cast means the
        /// time passed in must be a GameActionTime instance, or construction fails with an invalid
        /// cast.
        /// </summary>
        public Foul(int id, GameTime gameTime, Team team, CourtLocation location, bool isInPossession = false) : base(id)
        {
            Guard.ArgumentNotNull(gameTime, nameof(gameTime));
            Guard.ArgumentNotNull(team, nameof(team));

            this.gameTime = (GameActionTime)gameTime;
            this.team = team;
            Location = location;
            IsInPossession = isInPossession;
        }

        public void SetGameClockTime(System.TimeSpan value)
        {
            gameTime.SetGameClockTime(value);
        }

        /// <summary>
        /// The player is checked as active even when the id is unchanged. Only after that does the
        /// method report whether the id differs.
        /// </summary>
        public override bool ValidatePlayerId(int? playerId)
        {
            CheckPlayerIsActive(playerId);

            return PlayerId != playerId;
        }

        public void SetTeam(Team theTeam)
        {
            Guard.ArgumentNotNull(theTeam, nameof(theTeam));
            team = theTeam;
        }

        public override IEnumerable<GameAction> GetChildren()
        {
            return GetDeclaredChildren().Concat(base.GetChildren());
        }

        /// <summary>
        /// Yields the fouled-on action first, then the turnover, each only when present.
        /// </summary>
        private IEnumerable<GameAction> GetDeclaredChildren()
        {
            if (FoulOn != null)
            {
                yield return FoulOn;
            }

            if (Turnover != null)
            {
                yield return Turnover;
            }
        }

        /// <summary>
        /// Either link is cleared only when it is the same instance as the removed child, after the
        /// base class has handled the removal.
        /// </summary>
        public override void RemoveChild(GameAction gameAction)
        {
            base.RemoveChild(gameAction);
            if (FoulOn == gameAction)
            {
                FoulOn = null;
            }

            if (Turnover == gameAction)
            {
                Turnover = null;
            }
        }

        /// <summary>
        /// The foul type must allow a fouled player. The player must be active on the opposing
        /// team. No fouled-on action may already exist. The checks run in that order, so a type
        /// error is reported first.
        /// </summary>
        public void CheckFoulOnCanBeAdded(int fouledOnPlayerId)
        {
            ValidateFoulTypeSupportsFoulOn(FoulType);
            ValidateFoulOnPlayer(fouledOnPlayerId);
            ValidateFoulOnNotRegistered();
        }

        public void ValidateFoulOnPlayer(int? fouledOnPlayerId)
        {
            if (fouledOnPlayerId != null)
            {
                Team.Opponent.CheckPlayerIsActive(fouledOnPlayerId.Value);
            }
        }

        public void ValidateFoulOnNotRegistered()
        {
            if (FoulOn != null)
            {
                ErrorCode.FoulOnAlreadyRegisteredForFoul.Throw(Resources.FoulOnAlreadyRegisteredForFoul);
            }
        }

        /// <summary>
        /// Possession passes to the team that did not commit the foul.
        /// </summary>
        public override TeamId? GetBallPosession()
        {
            return Team.Opponent.Id;
        }

        public static void ValidateAwardedFreeThrowCount(int freeThrowCount)
        {
            // The inclusive range is 0 to 3. For example, 3 passes while -1 or 4 throws.
            if (freeThrowCount < 0 || freeThrowCount > 3)
            {
                throw ErrorCode.CannotAwardNumberOfFreeThrowsOutsideValidRange.Exception(Resources.CannotAwardNumberOfFreeThrowsOutsideValidRange);
            }
        }

        /// <summary>
        /// Whether a player is assigned is taken from the current PlayerId. The result is true only
        /// when the type actually changes.
        /// </summary>
        public bool ValidateFoulType(ActionSubtype foulType)
        {
            ValidateFoulType(foulType, PlayerId != null);

            return FoulType != foulType;
        }

        /// <summary>
        /// Coach and bench fouls cannot be allocated to a player. A foul with no player accepts any
        /// type. Note that Technical is allowed here for a player but is refused a fouled-on player
        /// below.
        /// </summary>
        public static void ValidateFoulType(ActionSubtype foulType, bool allocatedToPlayer)
        {
            if (!allocatedToPlayer)
            {
                return;
            }

            switch (foulType)
            {
                case ActionSubtype.CoachDisqualifying:
                case ActionSubtype.CoachTechnical:
                case ActionSubtype.BenchTechnical:
                    throw ErrorCode.CannotRegisterFoulAllocatedToPlayerAsNotPersonal.Exception(Resources.CannotRegisterFoulAllocatedToPlayerAsNotPersonal);
            }
        }

        /// <summary>
        /// Validates if a foul type can 'foul on' another player.
        /// </summary>
        /// <param name="foulType">The foul type.</param>
        /// <exception cref="GameException">if the foul type is equal to one of the coach of bench technical or technical fouls.</exception>
        public static void ValidateFoulTypeSupportsFoulOn(ActionSubtype foulType)
        {
            if (foulType.In(
                ActionSubtype.CoachDisqualifying,
                ActionSubtype.CoachTechnical,
                ActionSubtype.BenchTechnical,
                ActionSubtype.Technical))
            {
                ErrorCode.CannotRegisterFoulOnForNonPersonalFoul.Throw(Resources.CannotRegisterFoulOnForNonPersonalFoul);
            }
        }

        /// <summary>
        /// Locations are compared through CourtLocation.AreLocationsDifferent rather than Equals,
        /// which matters because a foul's location may be null.
        /// </summary>
        public bool DoAttributesDiffer(TeamId teamId, GameTime time, int? playerId, CourtLocation courtLocation, ActionSubtype type, int awardedFreeThrowsCount)
        {
            return Team.Id != teamId || 
                GameTime.CompareTo(time) != 0 || 
                playerId != PlayerId ||
                CourtLocation.AreLocationsDifferent(Location, courtLocation) ||
                type != FoulType ||
                AwardedFreeThrowCount != awardedFreeThrowsCount;
        }
    }
}
