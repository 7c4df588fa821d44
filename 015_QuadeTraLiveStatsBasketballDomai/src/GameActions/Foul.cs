/*
 * Models a foul by a player or another team member, with optional child actions: the fouled
 * player, an offensive-foul turnover and a linked foul. The person is stored as a PersonReference,
 * and PlayerId is a view over it limited to the player role. Its team and game clock can be edited
 * after creation. Parent links and compensation pairs are unwound when the foul is removed. Static
 * checks tie each foul type to the ruleset's lists for players or for other team members, and
 * decide whether the type may have a fouled player.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.Domain.Extensions;
using QuadeTra.LiveStats.Basketball.Domain.Properties;
using QuadeTra.LiveStats.Basketball.Rulesets;
using FoulSubtype = QuadeTra.LiveStats.Basketball.Rulesets.Models.Actions.FoulSubtype;

namespace QuadeTra.LiveStats.Basketball.Domain.GameActions
{
    internal sealed partial class Foul : PlayerGameAction, IGameActionTimeEdit, IGameActionWithLocation, IHoldable
    {
        /// <summary>
        /// Kept mutable so that SetTeam and SetGameClockTime can change them after construction.
        /// </summary>
        private Team _team;
        private GameTime _gameTime;

        /// <summary>
        /// Offensive fouls are the only type whose fouled-player entry may be removed.
        /// </summary>
        private static readonly ActionSubtypeDto[] _foulTypesRequiringNoFoulOn = new[] { ActionSubtypeDto.Offensive };

        public Foul(int id, GameTime gameTime, Team team, CourtLocation location, AwardedFreeThrows? awardedFreeThrowCount,
                    bool isInPossession = false, bool isCompensated = false)
            : base(id)
        {
            Guard.ArgumentNotNull(gameTime, "gameTime");
            Guard.ArgumentNotNull(team, "team");

            _gameTime = gameTime;
            _team = team;
            Location = location;
            AwardedFreeThrowCount = awardedFreeThrowCount;
            IsInPossession = isInPossession;
            IsCompensated = isCompensated;
        }

        public override GameTime GameTime
        {
            get { return _gameTime; }
        }

        public override ActionType Type
        {
            get { return ActionType.Foul; }
        }

        public ActionSubtypeDto FoulType { get; set; }

        public AwardedFreeThrows? AwardedFreeThrowCount { get; set; }

        public override long? PlayerId
        {
            get
            {
                // A person in any other role, such as a coach, makes PlayerId read as null even
                // though Person is set.
                if (Person?.Role == PersonRole.Player)
                {
                    return Person.PersonId;
                }
                return null;
            }
            set
            {
                // Setting an id reuses or creates the reference and forces the Player role;
                // setting null drops the whole reference, whatever its role.
                if (value != null)
                {
                    Person ??= new PersonReference();
                    Person.PersonId = value;
                    Person.Role = PersonRole.Player;
                }
                else
                {
                    Person = null;
                }
            }
        }

        public PersonReference Person { get; set; }

        public override Team Team
        {
            get { return _team; }
        }

        public FoulOn FoulOn { get; set; }

        public OffensiveFoulTurnover Turnover { get; set; }

        public CourtLocation Location { get; set; }

        public bool IsInPossession { get; set; }

        public Foul LinkedFoul { get; set; }

        public Foul ParentFoul { get; set; }

        public Foul CompensationFoul { get; set; }

        public int? SourceFoulId { get; set; }

        public bool IsCompensated { get; set; }

        public bool IsOnHold { get; set; }

        public void SetGameClockTime(TimeSpan? value)
        {
            // _gameTime is reassigned, so GameTime returns the updated value from then on.
            _gameTime = GameTime.SetGameClockTime(value);
        }

        /// <summary>
        /// Activity is checked even for an unchanged id; the result is true only when the id
        /// differs from the current one.
        /// </summary>
        public override bool ValidatePlayerId(long? playerId)
        {
            CheckPlayerIsActive(playerId);
            return PlayerId != playerId;
        }

        public void SetTeam(Team theTeam)
        {
            Guard.ArgumentNotNull(theTeam, "theTeam");
            _team = theTeam;
        }

        /// <summary>
        /// Children come in a fixed order: fouled player, turnover, linked foul, then the base
        /// children.
        /// </summary>
        public override IEnumerable<GameAction> GetChildren()
        {
            return GetDeclaredChildren().Concat(base.GetChildren());
        }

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
            if (LinkedFoul != null)
            {
                yield return LinkedFoul;
            }
        }

        public override void RemoveChild(GameAction gameAction)
        {
            // Each child reference is cleared only if it is the instance removed, so unrelated
            // children stay.
            base.RemoveChild(gameAction);
            if (FoulOn == gameAction)
            {
                FoulOn = null;
            }
            if (Turnover == gameAction)
            {
                Turnover = null;
            }
            if (LinkedFoul == gameAction)
            {
                LinkedFoul = null;
            }
        }

        public void CheckFoulOnCanBeRemoved()
        {
            // Throws for every type except Offensive, so all other fouls keep their fouled player.
            if (FoulType.NotIn(_foulTypesRequiringNoFoulOn))
            {
                ErrorCode.FoulOnIsMandatoryForFoulType.Throw(Resources.FoulOnIsMandatoryForFoulType);
            }
        }

        private void ValidateFoulOnPlayer(long? fouledOnPlayerId)
        {
            // A null id is allowed; otherwise the player must be active on the team that was
            // fouled.
            if (fouledOnPlayerId.HasValue)
            {
                Team.Opponent.CheckPlayerIsActive(fouledOnPlayerId.Value);
            }
        }

        private void ValidateFoulOnNotRegistered()
        {
            if (FoulOn != null)
            {
                ErrorCode.FoulOnAlreadyRegisteredForFoul.Throw(Resources.FoulOnAlreadyRegisteredForFoul);
            }
        }

        /// <summary>
        /// Possession goes to the fouling team's opponent.
        /// </summary>
        public override TeamIdDto? GetBallPossession()
        {
            return Team.Opponent.Id;
        }

        public bool ValidateFoulType(ActionSubtypeDto foulType, bool isCaptain, IGameRuleset ruleset)
        {
            // Validation runs against the current person's role even when the type is unchanged;
            // true means the type differs.
            ValidateFoulType(foulType, Person?.Role, isCaptain, ruleset);
            return FoulType != foulType;
        }

        /// <summary>
        /// Order decides which error is raised: the type is checked first, then the fouled player,
        /// then an existing fouled-player entry.
        /// </summary>
        public void CheckFoulOnCanBeAdded(long fouledOnPlayerId)
        {
            ValidateFoulTypeSupportsFoulOn(FoulType);
            ValidateFoulOnPlayer(fouledOnPlayerId);
            ValidateFoulOnNotRegistered();
        }

        /// <summary>
        /// Coach, bench and plain technical fouls have no fouled player.
        /// </summary>
        public static void ValidateFoulTypeSupportsFoulOn(ActionSubtypeDto foulType)
        {
            if (foulType.In(
                ActionSubtypeDto.CoachDisqualifying,
                ActionSubtypeDto.CoachTechnical,
                ActionSubtypeDto.BenchTechnical,
                ActionSubtypeDto.Technical))
            {
                ErrorCode.CannotRegisterFoulOnForNonPersonalFoul.Throw(Resources.CannotRegisterFoulOnForNonPersonalFoul);
            }
        }

        public static void ValidateFoulType(ActionSubtypeDto foulType, PersonRole? role, bool isCaptain, IGameRuleset ruleset)
        {
            // No person means no role restriction, so any type passes.
            if (role == null)
            {
                return;
            }
            if (role == PersonRole.Player)
            {
                // For players, the type must be a configured personal, technical or fighting foul;
                // a captain bypasses this check.
                var fouls = ruleset.Foul.Configuration.PersonalFouls.Value.SelectMany(x => x)
                                  .Concat(ruleset.Foul.Configuration.TechnicalFouls.Value.SelectMany(x => x))
                                  .Concat(ruleset.FightingFoul.FightingFoulTypes.Value)
                                  .Where(x => x.ToDtoAction() == foulType);
                
                if (!fouls.Any() && !isCaptain)
                {
                    throw ErrorCode.CannotRegisterFoulAllocatedToPlayerAsNotPersonal.Exception(Resources.CannotRegisterFoulAllocatedToPlayerAsNotPersonal);
                }
            }
            else
            {
                // Other roles accept bench, coach, general and team technical fouls plus fighting
                // fouls, but not personal fouls.
                var fouls = ruleset.Foul.Configuration.BenchTechnicalFouls.Value.SelectMany(x => x)
                                   .Concat(ruleset.Foul.Configuration.CoachTechnicalFouls.Value.SelectMany(x => x))
                                   .Concat(ruleset.Foul.Configuration.TechnicalFouls.Value.SelectMany(x => x))
                                   .Concat(ruleset.Foul.Configuration.TeamTechnicalFouls.Value.SelectMany(x => x))
                                   .Concat(ruleset.FightingFoul.FightingFoulTypes.Value)
                                   .Where(x => x.ToDtoAction() == foulType);

                if (!fouls.Any())
                {
                    throw ErrorCode.CannotRegisterFoulAllocatedToTeamMemberAsPersonal.Exception(Resources.CannotRegisterFoulAllocatedToTeamMemberAsPersonal);
                }
            }
        }

        public bool DoAttributesDiffer(
            TeamIdDto teamId,
            GameTime time,
            long? personId,
            PersonRole? personRole,
            CourtLocation courtLocation,
            ActionSubtypeDto type,
            AwardedFreeThrows awardedFreeThrowsCount,
            bool isInPossession,
            bool isCompensating)
        {

            // True as soon as any field differs. The person is compared by id and by role
            // separately, and a null Person compares as null for both.
            return Team.Id != teamId
                   || GameTime.CompareTo(time) != 0
                   || personId != Person?.PersonId
                   || personRole != Person?.Role
                   || CourtLocation.AreLocationsDifferent(Location, courtLocation)
                   || type != FoulType
                   || AwardedFreeThrowCount != awardedFreeThrowsCount
                   || IsInPossession != isInPossession
                   || IsCompensated != isCompensating;
        }

        public override void OnApplyRemoval()
        {
            // If there is a parent foul, its RemoveChild drops its reference to this foul.
            ParentFoul?.RemoveChild(this);

            // Unpairs the compensation: the partner is no longer marked compensated and no longer
            // points back at this foul.
            if (CompensationFoul != null)
            {
                CompensationFoul.IsCompensated = false;
                CompensationFoul.CompensationFoul = null;
            }
        }

        /// <summary>
        /// True only for one, two, three or one-and-one awarded free throws; null or any other value means none.
        /// </summary>
        public bool HasFreeThrowsAssigned()
        {
            return AwardedFreeThrowCount is
                AwardedFreeThrows.Two or
                AwardedFreeThrows.OneAndOne or
                AwardedFreeThrows.One or
                AwardedFreeThrows.Three;
        }
    }
}
