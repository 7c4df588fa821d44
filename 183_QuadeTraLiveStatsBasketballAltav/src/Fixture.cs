/*
 * Holds the setup state of one basketball game as an event-sourced aggregate. The setup methods
 * shown here change no field themselves: each checks its input against the game state and the
 * current license options, then publishes an event. The constructor registers a handler for each
 * of those events with the EventDispatcher, alongside handlers for clock, period, shot, foul,
 * substitution, timeout, turnover, jump-ball and game-action events. Initialize resets state to
 * its pre-setup defaults and relies on the action collection already existing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Commands.GameSetup;
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Events;
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Events.Clock;
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Events.Flagging;
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Extensions;
using QuadeTra.LiveStats.Basketball.Altavel.Domain.GameActions;
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Properties;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Domain;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain
{
    internal partial class Fixture : AggregateRoot
    {
        /// <summary>
        /// Null until general details are applied, and reset to null by Initialize;
        /// IsGameSetupCompleted treats null as incomplete.
        /// </summary>
        private GeneralGameDetails gameDetails;
        private TimeSpan matchDelay;
        private GameRules gameRules;
        private OperatingMode operatingMode;
        private IReadOnlyCollection<Official> officials;
        private ReadOnlySet<Statistician> statisticians;
        private Team team1;
        private Team team2;
        /// <summary>
        /// Created once in the constructor and only cleared afterwards, never replaced, so the
        /// readonly reference stays valid for every handler.
        /// </summary>
        private readonly GameActionCollection gameActions;

        private ClockState gameClock;
        /// <summary>
        /// Both possession fields start as TeamId.Unspecified after Initialize.
        /// </summary>
        private TeamId ballPossession;
        private TeamId possessionArrow;
        private TimeSpan? fastBreakStart;
        private TeamId fastBreakTeamId;
        private int fastBreakSettingActionId;
        private bool swapPossessionArrow;
        private Period currentPeriod;
        private PeriodState currentPeriodState;
        private ScoreStatus scoreStatus;
        private const int DefaultNumberOfPeriods = 4;
        private const int DefaultLengthOfOT = 5;
        private const int DefaultLengthOfPeriod = 10;
        /// <summary>
        /// Starts as DefaultLicenseOptions and gates adding and editing players, editing officials
        /// and changing rulesets.
        /// </summary>
        private LicenseOptions licenseOptions;
        /// <summary>
        /// Read by SetLicenseOptions to decide whether a first options event has already been
        /// produced.
        /// </summary>
        private bool licenseOptionsEventProduced;

        /// <summary>
        /// Starts as NotStarted; UpdateTeamPlayers applies stricter deactivation rules once it has
        /// any other value.
        /// </summary>
        internal MatchState MatchState { get; private set; }

        public Fixture()
            : this(string.Empty)
        {
        }

        /// <summary>
        /// The collection must be assigned before Initialize, because Initialize calls Clear on it.
        /// </summary>
        public Fixture(string id)
            : base(id)
        {
            this.gameActions = new GameActionCollection();
            this.Initialize();

            // Each setup method below publishes one of these event types, and the handler
            // registered here is what receives it.
            this.EventDispatcher.Register<GeneralGameDetailsUpdatedEvent>(this, this.OnGeneralInformationUpdated);
            this.EventDispatcher.Register<TeamGeneralInfoUpdatedEvent>(this, this.OnTeamGeneralInformationUpdated);
            this.EventDispatcher.Register<TeamPlayersUpdatedEvent>(this, this.OnTeamPlayersUpdated);
            this.EventDispatcher.Register<TeamMembersUpdatedEvent>(this, this.OnTeamMembersUpdated);
            this.EventDispatcher.Register<TeamBenchLocationUpdatedEvent>(this, this.OnTeamBenchLocationUpdated);
            this.EventDispatcher.Register<TeamShootingDirectionUpdatedEvent>(this, this.OnTeamShootingDirectionUpdated);
            this.EventDispatcher.Register<OfficialsUpdatedEvent>(this, this.OnOfficialsUpdated);
            this.EventDispatcher.Register<GameRulesUpdatedEvent>(this, this.OnGameSettingsUpdated);
            this.EventDispatcher.Register<OperatingModeUpdatedEvent>(this, this.OnOperatingModeUpdated);
            this.EventDispatcher.Register<LicenseOptionsSetEvent>(this, this.OnLicenseOptionsSet);
            this.EventDispatcher.Register<StatisticiansUpdatedEvent>(this, this.OnStatistitiansUpdated);
            this.EventDispatcher.Register<FixtureClearedEvent>(this, this.OnFixtureCleared);

            this.RegisterStartingFiveEventHandlers();
            this.RegisterMatchStateHandlers();
            this.RegisterPeriodStateHandlers();
            this.RegisterShotsHandlers();
            this.RegisterFoulHandlers();
            this.RegisterSubstitutionHandlers();
            this.RegisterTimeoutsHandlers();
            this.RegisterTurnoversHandlers();
            this.RegisterJumpBallSituationEventHandlers();
            this.EventDispatcher.Register<ClockStartedEvent>(this, this.OnClockStarted);
            this.EventDispatcher.Register<ClockStoppedEvent>(this, this.OnClockStopped);
            this.EventDispatcher.Register<ClockAdjustedEvent>(this, this.OnClockAdjusted);

            // Game-action edits and possession, score-status and move events are all routed to
            // ApplyEvent overloads chosen by event type.
            this.EventDispatcher.Register<GameActionRemovedEvent>(this, this.ApplyEvent);
            this.EventDispatcher.Register<GameActionFieldLocationModifiedEvent>(this, this.ApplyEvent);
            this.EventDispatcher.Register<GameActionTimeModifiedEvent>(this, this.ApplyEvent);
            this.EventDispatcher.Register<GameActionsFlagsModifiedEvent>(this, this.ApplyEvent);

            this.EventDispatcher.Register<BallPossessionChangedEvent>(this, this.ApplyEvent);
            this.EventDispatcher.Register<PossessionArrowChangedEvent>(this, this.ApplyEvent);
            this.EventDispatcher.Register<ScoreStatusChangedEvent>(this, this.ApplyEvent);
            this.EventDispatcher.Register<GameActionsMovedEvent>(this, this.ApplyEvent);
        }

        private void Initialize()
        {
            (this.team1, this.team2) = Team.CreateTeams();
            this.matchDelay = TimeSpan.Zero;
            this.officials = new List<Official>();
            this.statisticians = new ReadOnlySet<Statistician>();
            this.operatingMode = new OperatingMode(false, false);

            this.MatchState = MatchState.NotStarted;
            this.ballPossession = TeamId.Unspecified;
            this.possessionArrow = TeamId.Unspecified;
            this.licenseOptions = new DefaultLicenseOptions();
            this.scoreStatus = ScoreStatus.Reliable;

            this.matchDelay = TimeSpan.Zero;
            this.gameRules = null;
            this.gameDetails = null;
            this.gameActions.Clear();
        }

        /// <summary>
        /// All four parts are required: details, rules, and completed setup for both teams.
        /// </summary>
        private bool IsGameSetupCompleted => this.gameDetails != null && this.gameRules != null
            && this.team1.IsSetupCompleted() && this.team2.IsSetupCompleted();

        /// <summary>
        /// Sets the general information.
        /// </summary>
        /// <param name="newGameDetails">The game details.</param>
        public void UpdateGeneralInformation(GeneralGameDetails newGameDetails)
        {
            // Checks run in order and stop at the first failure, e.g. Number 0 fails with
            // MissingGameNumber even when the competition name is also blank.
            if (newGameDetails.Number <= 0)
            {
                ErrorCode.MissingGameNumber.Throw(Resources.MissingGameNumber);
            }

            if (string.IsNullOrWhiteSpace(newGameDetails.CompetitionName))
            {
                ErrorCode.MissingCompetitionName.Throw(Resources.MissingCompetitionName);
            }

            if (newGameDetails.SpectatorsCount < 0)
            {
                ErrorCode.InvalidSpectatorsCount.Throw(Resources.InvalidSpectatorsCount);
            }

            // Skips publishing when the details are unchanged, so repeated identical commands add
            // no events; on the first call gameDetails is null and the event is published.
            if (this.gameDetails == newGameDetails)
            {
                return;
            }

            this.PublishEvent(new GeneralGameDetailsUpdatedEvent(this.Id, DateTime.UtcNow, newGameDetails.Translate()));
        }

        public void UpdateSpectatorsCount(int spectatorsCount)
        {
            if (spectatorsCount < 0)
            {
                throw ErrorCode.InvalidSpectatorsCount.Exception(Resources.InvalidSpectatorsCount);
            }

            // Uses the current details with only the count replaced, so other general fields are
            // republished unchanged.
            if (spectatorsCount != this.gameDetails.SpectatorsCount)
            {
                this.PublishEvent(new GeneralGameDetailsUpdatedEvent(
                    this.Id,
                    DateTime.UtcNow,
                    this.gameDetails.SetSpectatorsCount(spectatorsCount).Translate()));
            }
        }

        public void UpdateGeneralTeamsInformation(TeamGeneralInfo team1Info, TeamGeneralInfo team2Info)
        {
            // A null info means keep that team's current details, so both teams can still be
            // validated together as a pair.
            var team1Details = team1Info == null ? this.team1.Details : team1Info.FromDto();
            var team2Details = team2Info == null ? this.team2.Details : team2Info.FromDto();

            Team.ValidateDetails(team1Details, team2Details);

            if (this.team1.Details != team1Details)
            {
                // The event carries the incoming DTO rather than the converted details; a null DTO
                // cannot reach here because its details equal the current ones.
                this.PublishEvent(new TeamGeneralInfoUpdatedEvent(this.Id, DateTime.UtcNow, TeamId.Team1, team1Info));
            }

            if (this.team2.Details != team2Details)
            {
                this.PublishEvent(new TeamGeneralInfoUpdatedEvent(this.Id, DateTime.UtcNow, TeamId.Team2, team2Info));
            }
        }

        public void UpdateTeamPlayers(TeamId teamId, Player[] newPlayers)
        {
            var team = this.GetTeam(teamId);

            // When adding is not licensed, a player with Id 0 counts as new and is rejected before
            // any ids are generated.
            if (!this.licenseOptions.AllowAddingPlayers)
            {
                if (newPlayers.Any(p => p.Id == 0))
                {
                    throw ErrorCode.CannotAddNewPlayers.Exception(Resources.CannotAddNewPlayers);
                }
            }

            // Ids are assigned on the passed Player objects before validation, so validation and
            // the event see final ids.
            GenerateIdsForNewPersons(newPlayers);

            team.ValidatePlayers(newPlayers);

            if (this.MatchState != MatchState.NotStarted)
            {
                // After the match has started, a player may be deactivated only if they are not in
                // the starting five and have no recorded actions for this team.
                var inactivePlayerIds = newPlayers.Where(p => !p.IsActive).Select(p => p.Id).ToList();
                if (team.GetStartingFive().Intersect(inactivePlayerIds).ToList().Count != 0)
                {
                    throw ErrorCode.StartingFivePlayersMustBeMarkedAsActive.Exception(Resources.StartingFivePlayersMustBeMarkedAsActive);
                }

                // Collects the distinct ids of players being deactivated who already have
                // player-linked actions on this team.
                var playerIdsWithActionsRegistered = this.gameActions
                    .Where(a => a.Team == team)
                    .OfType<IGameActionWithPlayer>()
                    .Where(p => p.PlayerId.HasValue)
                    .Select(p => p.PlayerId.GetValueOrDefault())
                    .Where(pid => inactivePlayerIds.Contains(pid))
                    .Distinct()
                    .ToArray();
                if (playerIdsWithActionsRegistered.Length > 0)
                {
                    // The error lists shirt numbers, e.g. "7, 12", rather than internal ids.
                    var playersShirtNumbers = team.Players
                        .Where(p => playerIdsWithActionsRegistered.Contains(p.Id))
                        .Select(p => p.ShirtNumber);
                    throw ErrorCode.CannotDeactivePlayerWithGameActionsRegistered.Exception(string.Format(
                        Resources.CannotDeactivePlayerWithGameActionsRegistered,
                        string.Join(", ", playersShirtNumbers)));
                }
            }

            // License edit checks are skipped for a team with no players yet, so the first roster
            // can always be entered.
            if (team.Players.Count != 0)
            {
                if (!this.licenseOptions.AllowEditingPlayers || !this.licenseOptions.AllowEditingPlayerDetails)
                {
                    var wereBasicDataEdited = false;
                    var wereExtendedDataEdited = false;
                    // A current player absent from the new list counts as both a basic and an
                    // extended edit, so removing a player is treated as editing.
                    foreach (var player in team.Players.ToArray())
                    {
                        var updatedPlayer = newPlayers.FirstOrDefault(p => p.Id == player.Id);
                        if (updatedPlayer == null || !player.IsBasicDataEqual(updatedPlayer))
                        {
                            wereBasicDataEdited = true;
                        }

                        if (updatedPlayer == null || !player.IsExtendedDataEqual(updatedPlayer))
                        {
                            wereExtendedDataEdited = true;
                        }
                    }

                    // Without AllowEditingPlayers any change is rejected; with it but without
                    // AllowEditingPlayerDetails, only extended changes are rejected, so a
                    // basic-only change passes.
                    if (!this.licenseOptions.AllowEditingPlayers && (wereBasicDataEdited || wereExtendedDataEdited))
                    {
                        throw ErrorCode.CannotEditPlayers.Exception(Resources.CannotEditPlayers);
                    }

                    if (!this.licenseOptions.AllowEditingPlayerDetails && wereExtendedDataEdited)
                    {
                        throw ErrorCode.CannotEditPlayerDetailedInfo.Exception(Resources.CannotEditPlayerDetailedInfo);
                    }
                }
            }

            this.PublishEvent(new TeamPlayersUpdatedEvent(this.Id, DateTime.UtcNow, teamId, newPlayers.Select(p => p.ToDto()).ToArray()));
        }

        /// <summary>
        /// New persons get ids that continue after the highest existing id, e.g. ids [3, 0, -1]
        /// become [3, 4, 5]; if every id is at most 0, numbering starts at 1. Null or empty input
        /// is left as is.
        /// </summary>
        private static void GenerateIdsForNewPersons(IReadOnlyCollection<Person> persons)
        {
            if (persons == null || persons.Count == 0)
            {
                return;
            }

            int maxId = Math.Max(persons.Max(p => p.Id), 0);

            foreach (var player in persons.Where(p => p.Id <= 0))
            {
                player.AssignId(++maxId);
            }
        }

        public void UpdateTeamMembers(TeamId teamId, Commands.GameSetup.TeamMember[] members)
        {
            // A null or empty member list publishes an empty member set instead of being rejected.
            var tms = new TeamMember[0];
            if (members != null && members.Length > 0)
            {
                // Exactly one active coach is required, e.g. two active coaches, or one active
                // coach plus only inactive ones absent, both fail.
                if (members.Count(m => m.Type == Commands.GameSetup.TeamMemberType.Coach && m.IsActive) != 1)
                {
                    throw ErrorCode.TeamMustHaveExactlyOnePrimaryCoach.Exception(Resources.TeamMustHaveExactlyOnePrimaryCoach);
                }

                int maxId = Math.Max(members.Max(p => p.Id), 0);

                // Uses the same numbering as GenerateIdsForNewPersons, but ids are assigned during
                // translation rather than on the input objects.
                tms = members.Select(m => m.Translate(id => id > 0 ? id : ++maxId)).ToArray();
            }

            this.PublishEvent(new TeamMembersUpdatedEvent(
                this.Id,
                DateTime.UtcNow,
                teamId,
                tms.Select(m => m.Translate()).ToArray()));
        }

        public void UpdateTeamBenchLocation(TeamId teamId, Location benchLocation)
        {
            // Unlike UpdateTeamShootingDirection, this first calls CheckCanUpdateSetupInfo.
            this.CheckCanUpdateSetupInfo();
            if (this.GetTeam(teamId).BenchLocation != benchLocation)
            {
                // The event always carries both teams' locations, the other team getting the
                // negated value, so the two benches stay opposite.
                this.PublishEvent(
                    teamId == TeamId.Team1
                        ? new TeamBenchLocationUpdatedEvent(this.Id, DateTime.UtcNow, benchLocation, benchLocation.Negate())
                        : new TeamBenchLocationUpdatedEvent(this.Id, DateTime.UtcNow, benchLocation.Negate(), benchLocation));
            }
        }

        public void UpdateTeamShootingDirection(TeamId teamId, Location shootingDirection)
        {
            if (this.GetTeam(teamId).ShootingDirection != shootingDirection)
            {
                // As with bench location, the other team receives the negated direction.
                this.PublishEvent(
                    teamId == TeamId.Team1
                        ? new TeamShootingDirectionUpdatedEvent(
                            this.Id, DateTime.UtcNow, shootingDirection, shootingDirection.Negate())
                        : new TeamShootingDirectionUpdatedEvent(
                            this.Id, DateTime.UtcNow, shootingDirection.Negate(), shootingDirection));
            }
        }

        /// <summary>
        /// Updates the officials info.
        /// </summary>
        /// <param name="newOfficials">The info.</param>
        public void UpdateOfficials(Official[] newOfficials)
        {
            // Ids are generated before validation, so new officials are validated with their final
            // ids.
            GenerateIdsForNewPersons(newOfficials);

            this.ValidateOfficials(newOfficials);

            if (newOfficials != null && newOfficials.Length > 0)
            {
                // Without AllowEditingOfficials, extended info may not change; the check runs only
                // when the new list is non-empty.
                if (!this.licenseOptions.AllowEditingOfficials)
                {
                    var currentOfficials = this.officials.ToArray();
                    // Current and new officials are paired by list position, not by id, so
                    // reordering the list counts as a change.
                    Func<Official, int, bool> extendedInfoWasChanged = (t, i) => t.CheckIfExtendedInfoWasChanged(newOfficials[i]);
                    if (currentOfficials.Where(extendedInfoWasChanged).Any())
                    {
                        throw ErrorCode.CannotEditOfficialDetailedInfo.Exception(Resources.CannotEditOfficialDetailedInfo);
                    }
                }
            }

            this.PublishEvent(new OfficialsUpdatedEvent(
                this.Id,
                DateTime.UtcNow,
                newOfficials.Select(o => o.Translate()).ToArray()));
        }

        /// <summary>
        /// Updates the game settings.
        /// </summary>
        /// <param name="newGameRules">The game settings.</param>
        public void UpdateGameRules(GameRules newGameRules)
        {
            this.CheckCanUpdateSetupInfo();

            if (this.gameRules == newGameRules)
            {
                return;
            }

            // With no license options, or when rulesets may change, the rules are published
            // without ValidateUpdatedGameRules; otherwise they are validated first.
            if (this.licenseOptions == null || this.licenseOptions.AllowChangeRulesets)
            {
                this.PublishEvent(new GameRulesUpdatedEvent(this.Id, DateTime.UtcNow, newGameRules.FromDomain()));
                return;
            }

            this.ValidateUpdatedGameRules(newGameRules);

            this.PublishEvent(new GameRulesUpdatedEvent(this.Id, DateTime.UtcNow, newGameRules.FromDomain()));
        }

        /// <summary>
        /// Updates the game operating mode.
        /// </summary>
        /// <param name="opMode">The operating mode dto.</param>
        public void UpdateOperatingMode(OperatingModeInfo opMode)
        {
            this.CheckCanUpdateSetupInfo();

            // The DTO is converted only for comparison; the event carries the DTO itself.
            if (opMode.FromDto() != this.operatingMode)
            {
                this.PublishEvent(new OperatingModeUpdatedEvent(
                    this.Id,
                    DateTime.UtcNow,
                    opMode));
            }
        }

        public void SetLicenseOptions(LicenseOptions options)
        {
            // Publishes on the first call, and afterwards only to replace default options with
            // non-default ones; once non-default options are in place, later calls publish
            // nothing.
            if (!this.licenseOptionsEventProduced
                || (this.licenseOptions is DefaultLicenseOptions && !(options is DefaultLicenseOptions)))
            {
                this.PublishEvent(new LicenseOptionsSetEvent(this.Id, DateTime.UtcNow, options));
            }
        }
    }
}
