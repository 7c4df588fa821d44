/*
 * Registers fouls and keeps fighting-foul participants consistent for the fixture aggregate.
 * Command methods check the ruleset and match state, then publish event DTOs through PublishEvent.
 * The ApplyEvent overloads bound in RegisterFoulHandlers apply those events to the in-memory game
 * actions. Child fouls point back to their source foul through SourceFoulId, which is how a
 * coach's bench technical is tied to a fight. Free-throw awards are stored in events as an attempt
 * count plus a missed-attempt threshold and turned back into the AwardedFreeThrows enum when
 * applied.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.FightingFouls;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.Fouls;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.Turnovers;
using QuadeTra.LiveStats.Basketball.Domain.Commands;
using QuadeTra.LiveStats.Basketball.Domain.Extensions;
using QuadeTra.LiveStats.Basketball.Domain.GameActions;
using QuadeTra.LiveStats.Basketball.Domain.Properties;
using QuadeTra.LiveStats.Basketball.Rulesets;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Domain;

namespace QuadeTra.LiveStats.Basketball.Domain
{
    /// <summary>
    /// Domain-model aggregate root for a basketball game (aka fixture).
    /// </summary>
    public sealed partial class Fixture : AggregateRoot<string>
    {
        #region Logic

        /// <summary>
        /// Keeps the coach's bench-technical entry in a fighting foul in line with the ruleset.
        /// Depending on the fighters present, it either removes an existing bench technical that is
        /// no longer warranted or creates a child foul and allocates it to the coach.
        /// </summary>
        private void EnsureBenchFoulAsRequired(int fightingFoulId, TeamIdDto teamId)
        {
            // Only the first non-deleted coach counts; a team without one gets no bench technical
            // added or removed.
            var coach = GetTeam(teamId).Members.FirstOrDefault(x => x.MemberType == TeamMemberTypeDto.Coach && !x.IsDeleted);
            if (coach == null)
            {
                return;
            }

            var foul = GetGameAction<GameActions.FightingFoul>(fightingFoulId);
            // TeamIdDto.Team1 selects the first team's fighters; any other value selects the
            // second team's fighters.
            var fighters = teamId == TeamIdDto.Team1 ? foul.Team1Fighters : foul.Team2Fighters;

            // Check if the specified team already has a bench foul and other fighters
            var player = fighters.FirstOrDefault(x => x.FoulType == ActionSubtypeDto.BenchTechnical);
            // True when at least one fighter entry is something other than the bench technical,
            // meaning a team member actually fought.
            var hasPlayer = fighters.Any(x => x.FoulType != ActionSubtypeDto.BenchTechnical);

            // Check if the coach is already among the fighters
            var hasCoach = fighters.Any(x => x.FoulType.In(GameRuleset.FightingFoul.FightingFoulTypes.ToDtoActions()) &&
                                             x.PersonId == coach.Id.LiveStatsId);

            // Because & binds tighter than &&, the check reads (ruleset flag and hasPlayer) and
            // the coach is not already fighting. Example: flag on, one player fighting, coach not
            // among the fighters gives true; if the coach is a fighter, it gives false and any
            // existing bench entry is removed.
            var applyBenchTechnicalToCoach = GameRuleset.FightingFoul.BenchTechnicalIsAwardedRegardlessOfFightersCount
                & hasPlayer && !hasCoach;

            // If the specified team has fouls to reject - throw them away
            if (player != null && !applyBenchTechnicalToCoach)
            {
                // The child foul action is deleted first; the event then drops the matching
                // fighter entry through ApplyEvent(TeamMemberFoulRemovedEventDto).
                DeleteAction(player.FoulId);
                PublishEvent(new TeamMemberFoulRemovedEventDto(FixtureId, foul.Id, teamId, coach.Id.LiveStatsId,
                    TeamMemberTypeDto.Coach, player.FoulId));
            }
            else if (player == null && applyBenchTechnicalToCoach)
            {
                // Award a bench foul to the coach.
                int coachFoulId;

                // An inserted fighting foul gets its child inserted directly after it by relative
                // position; otherwise the child is registered as a new action and then moved next
                // to the fighting foul.
                if (foul.IsInserted)
                {
                    coachFoulId = InsertChildFoul(CloneClockTime(foul.GameTime), teamId, ActionSubtypeDto.BenchTechnical,
                        foul.Id, null, null);
                }
                else
                {
                    coachFoulId = CreateChildFoul(CloneClockTime(foul.GameTime), teamId, ActionSubtypeDto.BenchTechnical,
                        foul.Id);

                    MoveGameActions([coachFoulId], foul.Id, false);
                }

                // These calls look the child foul up by id, so they can only run after the create
                // or insert above has been applied.
                AllocateFoulToPerson(coachFoulId, coach.Id.LiveStatsId, PersonRoleDto.TeamMember);
                AssignFoulType(coachFoulId, ActionSubtypeDto.BenchTechnical);
                SetNoFoulOn(coachFoulId);

                // Published last so that ApplyEvent can copy the BenchTechnical type already
                // assigned to the child foul into the new fighter entry.
                PublishEvent(new FoulAwardedToTeamMemberEventDto(FixtureId, foul.Id, teamId, coach.Id.LiveStatsId,
                    TeamMemberTypeDto.Coach, coachFoulId));
            }
        }

        /// <summary>
        /// Adds the coach as a fighter on the chosen team side. FoulType is copied from the child
        /// foul, so later lookups by BenchTechnical find this entry.
        /// </summary>
        private void ApplyEvent(FoulAwardedToTeamMemberEventDto @event)
        {
            var foul = GetGameAction<GameActions.FightingFoul>(@event.GameActionId);
            var fighters = @event.TeamId == TeamIdDto.Team1 ? foul.Team1Fighters : foul.Team2Fighters;
            var otherFoul = GetGameAction<GameActions.Foul>(@event.FoulId);

            fighters.Add(new FightingPerson
            {
                FoulId = @event.FoulId,
                FoulType = otherFoul.FoulType,
                Role = PersonRole.TeamMember,
                Person = GetPersonOrThrow(@event.TeamId, PersonRoleDto.TeamMember, @event.MemberId)
            });
        }

        private void ApplyEvent(TeamMemberFoulRemovedEventDto @event)
        {
            var foul = GetGameAction<GameActions.FightingFoul>(@event.GameActionId);
            var fighters = @event.TeamId == TeamIdDto.Team1 ? foul.Team1Fighters : foul.Team2Fighters;
            // An entry must match both the foul id and the member id, so entries of other people
            // on the same side are left alone.
            var fighter = fighters.FirstOrDefault(x => x.FoulId == @event.FoulId && x.PersonId == @event.MemberId);

            fighters.Remove(fighter);
        }

        /// <summary>
        /// Builds the child foul's clock time from the fighting foul's in-game time and actual UTC
        /// time, so both share the same moment.
        /// </summary>
        private ClockTime CloneClockTime(GameTime gameTime) => new(gameTime.InGameTime, gameTime.ActualTimeUtc);

        /// <summary>
        /// Returns the team's fighter whose person id matches and whose foul type is one of the
        /// ruleset's fighting foul types. A bench-technical entry is skipped unless the ruleset
        /// lists that type. Throws FightParticipantNotRegistered when no entry matches.
        /// </summary>
        private FightingPerson GetFightingPerson(GameActions.FightingFoul fightingFoul, TeamIdDto teamId,
            long? personId)
        {
            var fightTypes = GameRuleset.FightingFoul.FightingFoulTypes
                .ToDtoActions();
            var fighter = fightingFoul.GetTeamFighters(teamId)
                .FirstOrDefault(x => x.PersonId == personId && x.FoulType.In(fightTypes));

            if (fighter == null)
            {
                throw ErrorCode.FightParticipantNotRegistered.Exception(
                    Resources.FightParticipantNotRegistered);
            }

            return fighter;
        }

        /// <summary>
        /// A foul counts as fighting when its own type is a ruleset fighting type, or when its
        /// source foul is a FightingFoul action. The second case covers child fouls such as the
        /// coach's bench technical.
        /// </summary>
        private bool IsFightingFoul(GameActions.Foul foul)
        {
            if (!foul.FoulType.In(GameRuleset.FightingFoul.FightingFoulTypes.ToDtoActions()))
            {
                return foul.SourceFoulId.HasValue &&
                       GetGameAction(foul.SourceFoulId.Value) is GameActions.FightingFoul;
            }

            return true;
        }

        /// <summary>
        /// Compensation is required when the ruleset's penalty for this foul type awards free
        /// throws but the foul was awarded None. Example: config awards 2 and the foul has None
        /// gives true; an unset (null) award or a type with no config gives false.
        /// </summary>
        private bool IsFightingFoulRequiringCompensation(GameActions.Foul foul)
        {
            var fightingFoulConfig = GameRuleset.FightingFoul.PenaltiesConfiguration.Value
                .FirstOrDefault(x => x.Type.ToDtoAction() == foul.FoulType);
            // With no matching config the lifted comparison is null > 0, which is false.
            var hasFreeThrows = fightingFoulConfig?.FreeThrowsAwarded > 0;
            return foul.AwardedFreeThrowCount == AwardedFreeThrows.None && hasFreeThrows;
        }

        /// <summary>
        /// Publishes only when the stored flag differs from the requirement, so repeated calls emit
        /// no duplicate events.
        /// </summary>
        private void CompensateIndividualFightingFoulIfRequired(GameActions.Foul foul)
        {
            var fightingFoulRequiresCompensation = IsFightingFoulRequiringCompensation(foul);

            if (fightingFoulRequiresCompensation && !foul.IsCompensated)
            {
                PublishEvent(new FoulIsCompensatedSetEventDto(FixtureId, foul.Id, isCompensated: true));
            }
            else if (!fightingFoulRequiresCompensation && foul.IsCompensated)
            {
                PublishEvent(new FoulIsCompensatedSetEventDto(FixtureId, foul.Id, isCompensated: false));
            }
        }

        #endregion

        #region Fouls

        /// <summary>
        /// Each event type is bound to its ApplyEvent overload, so a published foul event DTO
        /// reaches the handler that updates the matching game action.
        /// </summary>
        private void RegisterFoulHandlers()
        {
            EventDispatcher.Register<FoulRegisteredEventDto>(this, ApplyEvent);
            EventDispatcher.Register<FoulAllocatedEventDto>(this, ApplyEvent);
            EventDispatcher.Register<FoulTypeAssignedEventDto>(this, ApplyEvent);
            EventDispatcher.Register<OffensiveFoulTurnoverRegisteredEventDto>(this, ApplyEvent);
            EventDispatcher.Register<FoulAwardedWithFreeThrowsEventDto>(this, ApplyEvent);
            EventDispatcher.Register<FoulInsertedEventDto>(this, ApplyEvent);
            EventDispatcher.Register<FoulEditedEventDto>(this, ApplyEvent);
            EventDispatcher.Register<FoulOnRegisteredEventDto>(this, ApplyEvent);
            EventDispatcher.Register<NoFoulOnRegisteredEventDto>(this, ApplyEvent);
            EventDispatcher.Register<FoulOnEditedEventDto>(this, ApplyEvent);
            EventDispatcher.Register<FoulDoubleRegisteredEventDto>(this, ApplyEvent);
            EventDispatcher.Register<FoulOffenseChangedEventDto>(this, ApplyEvent);
            EventDispatcher.Register<FoulIsCompensatedSetEventDto>(this, ApplyEvent);
            EventDispatcher.Register<FoulAllocatedToPersonEventDto>(this, ApplyEvent);
        }

        /// <summary>
        /// Court fouls are checked in this order: game time when the ruleset requires it, whether a
        /// foul may be registered now, the location against license and period state, and then
        /// creation.
        /// </summary>
        internal void RegisterFoul(ClockTime clockTime, TeamIdDto teamId, ActionSubtypeDto foulType,
            CourtLocation location)
        {
            if (GameRuleset.Game.IsGameTimeRequired)
            {
                ArgumentNullException.ThrowIfNull(clockTime.GameTime);
            }

            CheckFoulCanBeRegistered();
            ValidateFoulLocationByLicenseAndPeriodState(location);
            CreateFoul(clockTime, teamId, foulType, location);
        }

        /// <summary>
        /// Technical fouls skip location validation and are created with no location.
        /// </summary>
        internal void RegisterTechnicalFoul(ClockTime clockTime, TeamIdDto teamId, ActionSubtypeDto foulType)
        {
            if (GameRuleset.Game.IsGameTimeRequired)
            {
                ArgumentNullException.ThrowIfNull(clockTime.GameTime);
            }

            CheckFoulCanBeRegistered();
            CreateFoul(clockTime, teamId, foulType);
        }

        private void CreateFoul(ClockTime clockTime, TeamIdDto teamId, ActionSubtypeDto foulType,
            CourtLocation location = null)
        {
            // The ClockTime itself must be present; its GameTime may be null unless the ruleset
            // requires game time.
            ArgumentNullException.ThrowIfNull(clockTime);

            if (GameRuleset.Game.IsGameTimeRequired)
            {
                ArgumentNullException.ThrowIfNull(clockTime.GameTime);
            }

            // Before the game starts, the in-game time is replaced by CurrentPeriod.Length while
            // the actual UTC time is kept.
            GameActionTimeInfoDto actionTime = GetActionTime(
                MatchState == MatchState.PreGame
                    ? new ClockTime(CurrentPeriod.Length, clockTime.ActualTimeUtc)
                    : clockTime);
            // Set only in game, for the team holding the ball, and for any foul type other than
            // Personal. Example: the team in possession commits a technical in game gives true;
            // the same team's personal foul gives false.
            bool possessionRequired = MatchState == MatchState.InGame &&
                                      teamId == _ballPossession &&
                                      foulType != ActionSubtypeDto.Personal;
            // The reserved action number becomes the new foul's game action id.
            var actionNo = NextActionNo();

            PublishEvent(new FoulRegisteredEventDto(Id, actionNo, actionTime, foulType, teamId, location?.ToDto(),
                possessionRequired));

            // Possession and shot/rebound links are recalculated only in game, after the new foul
            // has been applied.
            if (MatchState == MatchState.InGame)
            {
                ReCalculatePossession();
                ValidatePreviousShotAndReboundRelation();
            }
        }

        /// <summary>
        /// Works like CreateFoul, but the foul has no location, is always non-offensive and is
        /// linked to its source foul. It returns the action number so the caller can address the
        /// child.
        /// </summary>
        private int CreateChildFoul(ClockTime clockTime, TeamIdDto teamId, ActionSubtypeDto foulType, int sourceFoulId)
        {
            ArgumentNullException.ThrowIfNull(clockTime);

            if (GameRuleset.Game.IsGameTimeRequired)
            {
                ArgumentNullException.ThrowIfNull(clockTime.GameTime);
            }

            var actionTime = GetActionTime(MatchState == MatchState.PreGame
                ? new ClockTime(CurrentPeriod.Length, clockTime.ActualTimeUtc)
                : clockTime);
            var actionNo = NextActionNo();

            PublishEvent(new FoulRegisteredEventDto(Id, actionNo, actionTime, foulType, teamId, null,
                offensive: false, sourceFoulId: sourceFoulId));

            if (MatchState == MatchState.InGame)
            {
                ReCalculatePossession();
                ValidatePreviousShotAndReboundRelation();
            }

            return actionNo;
        }

        /// <summary>
        /// Registers a foul positioned directly after its source foul instead of appending it. The
        /// person and role may be set up front; the bench-technical path passes null for both.
        /// </summary>
        private int InsertChildFoul(ClockTime clockTime, TeamIdDto teamId, ActionSubtypeDto foulType,
            int sourceFoulId, long? personId, PersonRoleDto? personRole)
        {
            ArgumentNullException.ThrowIfNull(clockTime);

            if (GameRuleset.Game.IsGameTimeRequired)
            {
                ArgumentNullException.ThrowIfNull(clockTime.GameTime);
            }

            var actionTime = GetActionTime(MatchState == MatchState.PreGame
                ? new ClockTime(CurrentPeriod.Length, clockTime.ActualTimeUtc)
                : clockTime);
            var actionNo = NextActionNo();

            PublishEvent(new FoulInsertedEventDto(Id, actionNo,
                new GameActionRelativePositionDto(sourceFoulId, RelativeOrderDto.After), actionTime, null, teamId,
                personId, personRole, foulType, 0, 0, false, false, sourceFoulId: sourceFoulId));

            if (MatchState == MatchState.InGame)
            {
                ReCalculatePossession();
                ValidatePreviousShotAndReboundRelation();
            }

            return actionNo;
        }

        /// <summary>
        /// Builds the domain foul from the event; SourceFoulId is kept so that IsFightingFoul can
        /// recognise child fouls.
        /// </summary>
        private void ApplyEvent(FoulRegisteredEventDto @event)
        {
            var team = GetTeam(@event.TeamId);
            var foul = new GameActions.Foul(@event.GameActionId, @event.GameTime.ToDomain(), team,
                @event.Location?.ToDomain(), null, isInPossession: @event.Offensive)
            {
                FoulType = @event.FoulType,
                SourceFoulId = @event.SourceFoulId
            };
            AddGameAction(foul);

            // If this is a compensating foul - link both branches
            if (@event.CompensatingFoulId.HasValue)
            {
                var compensatedFoul = GetGameAction<GameActions.Foul>(@event.CompensatingFoulId.Value);

                compensatedFoul.IsCompensated = true;
                compensatedFoul.CompensationFoul = foul;
                foul.CompensationFoul = compensatedFoul;
            }
        }

        /// <summary>
        /// Returns without publishing when the foul rejects the type. Captain status comes from the
        /// player allocated to the foul and is false when that player is not found.
        /// </summary>
        internal void AssignFoulType(int foulId, ActionSubtypeDto foulType)
        {
            CheckFoulCanBeRegistered();
            var foul = GetGameAction<GameActions.Foul>(foulId);
            ValidateFoulTypeGameTime(foulType, foul.GameTime);
            var isCaptain = foul.Team.Players.FirstOrDefault(x => x.Id == foul.PlayerId)?.IsCaptain ?? false;

            if (!foul.ValidateFoulType(foulType, isCaptain, GameRuleset))
            {
                return;
            }

            PublishEvent(new FoulTypeAssignedEventDto(Id, foulId, foulType));

            // A type change invalidates any earlier award; a null count is applied back as a null
            // AwardedFreeThrowCount.
            if (foul.AwardedFreeThrowCount != null)
            {
                // Reset awarded free throws
                PublishEvent(new FoulAwardedWithFreeThrowsEventDto(Id, foul.Id, null));
            }

            UpdateFoulTurnoverState(foul);
        }

        private void ApplyEvent(OffensiveFoulTurnoverRegisteredEventDto @event)
        {
            var foul = GetGameAction<GameActions.Foul>(@event.FoulId);

            // The turnover takes the event's action id and is attached to the foul before being
            // added as its own game action.
            var turnover = new OffensiveFoulTurnover(@event.GameActionId, foul);

            foul.Turnover = turnover;
            AddGameAction(turnover);
        }

        private void ApplyEvent(FoulOffenseChangedEventDto @event) =>
            GetGameAction<GameActions.Foul>(@event.GameActionId).IsInPossession = @event.Offensive;

        private void ApplyEvent(FoulTypeAssignedEventDto @event) =>
            GetGameAction<GameActions.Foul>(@event.GameActionId).FoulType = @event.FoulType;

        /// <summary>
        /// Publishes nothing when the award is unchanged; otherwise the enum is encoded as a count
        /// plus a threshold.
        /// </summary>
        internal void AwardFoulWithFreeThrows(int foulId, AwardedFreeThrows? awardedFreeThrows)
        {
            var foul = GetGameAction<GameActions.Foul>(foulId);

            if (foul.AwardedFreeThrowCount == awardedFreeThrows)
            {
	            return;
            }

            var ftaCount = GetFreeThrowCount(awardedFreeThrows, out var missedAttemptThreshold);
            PublishEvent(new FoulAwardedWithFreeThrowsEventDto(Id, foulId, ftaCount, missedAttemptThreshold));
        }

        /// <summary>
        /// Turns the enum into an attempt count. Only OneAndOne sets a threshold: it becomes 2
        /// attempts with threshold 1, while Two becomes 2 with threshold 0. Values outside the enum
        /// throw.
        /// </summary>
        private static int GetFreeThrowCount(AwardedFreeThrows? awardedFreeThrows, out int missedAttemptThreshold)
        {
            missedAttemptThreshold = 0;
            switch (awardedFreeThrows)
            {
                case null:
                case AwardedFreeThrows.None:
                    return 0;
                case AwardedFreeThrows.One:
                    return 1;
                case AwardedFreeThrows.Two:
                    return 2;
                case AwardedFreeThrows.OneAndOne:
                    missedAttemptThreshold = 1;
                    return 2;
                case AwardedFreeThrows.Three:
                    return 3;
                default:
                    throw new ArgumentOutOfRangeException(nameof(awardedFreeThrows), awardedFreeThrows, null);
            }
        }

        /// <summary>
        /// Inverse of GetFreeThrowCount. Count 2 is split by threshold: 0 gives Two and 1 gives
        /// OneAndOne. The threshold is ignored for other counts. Unsupported thresholds, and counts
        /// other than null or 0 to 3, throw.
        /// </summary>
        private static AwardedFreeThrows? GetAwardedFreeThrows(int? freeThrowCount, int ftaThreshold) =>
            freeThrowCount switch
            {
                null => null,
                0 => AwardedFreeThrows.None,
                1 => AwardedFreeThrows.One,
                2 => ftaThreshold switch
                {
                    0 => AwardedFreeThrows.Two,
                    1 => AwardedFreeThrows.OneAndOne,
                    _ => throw new ArgumentOutOfRangeException(nameof(ftaThreshold), ftaThreshold,
                        "Specified FTA threshold is not supported.")
                },
                3 => AwardedFreeThrows.Three,
                _ => throw new ArgumentOutOfRangeException(nameof(freeThrowCount), freeThrowCount,
                    $"Specified number of awarded free throws is not supported.")
            };

        /// <summary>
        /// Replaying the event turns the stored count and threshold back into the enum, so a
        /// OneAndOne award survives the round trip.
        /// </summary>
        private void ApplyEvent(FoulAwardedWithFreeThrowsEventDto @event) =>
            GetGameAction<GameActions.Foul>(@event.GameActionId).AwardedFreeThrowCount =
                GetAwardedFreeThrows(@event.FreeThrowCount, @event.MissedAttemptThreshold);

        /// <summary>
        /// Publishes only on an actual change to the flag.
        /// </summary>
        internal void SetFoulIsCompensated(int foulId, bool isCompensated)
        {
            var foul = GetGameAction<GameActions.Foul>(foulId);

            if (foul.IsCompensated == isCompensated)
            {
                return;
            }

            PublishEvent(new FoulIsCompensatedSetEventDto(Id, foulId, isCompensated));
        }

        #endregion
    }
}
