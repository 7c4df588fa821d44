/*
 * Keeps one game-setup view model per fixture and builds it from an event stream. The constructor
 * maps each event type to a handler on the dispatcher. Each handler looks up the fixture's
 * wrapper, creating it if needed, and overwrites one section of its view model. The detail
 * handlers then call OnStateChanged, which notifies listeners unless that fixture is
 * rebootstrapping; the match-state, license and fixture-cleared handlers make no notification. A
 * snapshot stored through SetOriginalViewModel is what the fixture-cleared handler restores.
 */
using QuadeTra.LiveStats.Aggregation;
using QuadeTra.LiveStats.Basketball.Altavel.Aggregators.Common;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.MatchStateControl;
using QuadeTra.LiveStats.Basketball.Altavel.Hubs.GameSetup;
using QuadeTra.LiveStats.Basketball.Altavel.Hubs.GameSetup.GameRules;
using QuadeTra.LiveStats.Basketball.Altavel.Hubs.GameSetup.GeneralGameInfo;
using QuadeTra.LiveStats.Basketball.Altavel.Hubs.GameSetup.OfficialsInfo;
using QuadeTra.LiveStats.Basketball.Altavel.Hubs.GameSetup.OperatingMode;
using QuadeTra.LiveStats.Basketball.Altavel.Hubs.GameSetup.StatisticiansInfo;
using QuadeTra.LiveStats.Basketball.Altavel.Hubs.GameSetup.TeamInfo;
using QuadeTra.LiveStats.Basketball.Altavel.Hubs.Licensing.DataContracts;
using QuadeTra.LiveStats.Basketball.Altavel.LocalStorage;
using QuadeTra.LiveStats.Basketball.Altavel.ReportingService;
using QuadeTra.LiveStats.Core;
using System;
using System.Globalization;
using System.Linq;


namespace QuadeTra.LiveStats.Basketball.Altavel.Hubs.GameSetup
{
    /// <summary>
    /// Each fixture's wrapper holds two models: the live ViewModel that handlers mutate, and an
    /// optional OriginalViewModel snapshot that is used only when a fixture is cleared.
    /// </summary>
    public class GameSetupReadModelAggregator : AltavelReadModelAggregator<ViewModelAggregatedValueWrapper<GameSetupViewModel>>
    {
        /// <summary>
        /// May be null; GetViewModel then uses an empty printer list.
        /// </summary>
        private readonly IPrintersProvider printersProvider;

        /// <summary>
        /// May be null; GetViewModel then leaves OriginalFixtureId null.
        /// </summary>
        private readonly IGameDataManager gameDataManager;

        public GameSetupReadModelAggregator(IEventStreamSubscriber eventStreamSubscriber, IPrintersProvider printersProvider, IGameDataManager gameDataManager)
            : base(eventStreamSubscriber)
        {
            this.printersProvider = printersProvider;
            this.gameDataManager = gameDataManager;
            // The generic argument picks which handler runs, so each event type reaches exactly
            // one method registered here.
            this.Dispatcher.Register<StatisticiansUpdatedEventDto>(this, this.OnStatisticiansUpdated);
            this.Dispatcher.Register<FixtureClearedEventDto>(this, this.OnFixtureCleared);
            this.Dispatcher.Register<GeneralGameDetailsUpdatedEventDto>(this, this.OnGeneralInfoUpdated);
            this.Dispatcher.Register<TeamGeneralInfoUpdatedEventDto>(this, this.OnTeamGeneralInformationUpdated);
            this.Dispatcher.Register<TeamPlayersUpdatedEventDto>(this, this.OnTeamPlayersUpdated);
            this.Dispatcher.Register<TeamMembersUpdatedEventDto>(this, this.OnTeamMembersUpdated);
            this.Dispatcher.Register<TeamBenchLocationUpdatedEventDto>(this, this.OnTeamBenchLocationUpdated);
            this.Dispatcher.Register<TeamShootingDirectionUpdatedEventDto>(this, this.OnTeamShoutingDirectionUpdated);
            this.Dispatcher.Register<OfficialsUpdatedEventDto>(this, this.OnOfficialsUpdated);
            this.Dispatcher.Register<GameRulesUpdatedEventDto>(this, this.OnGameSettingsUpdated);
            this.Dispatcher.Register<OperatingModeUpdatedEventDto>(this, this.OnOperatingModeUpdated);
            // These route to the ApplyEvent overloads, chosen by the event type. None of them
            // calls OnStateChanged, so these changes reach listeners only with a later
            // notification.
            this.Dispatcher.Register<PregameStartedEventDto>(this, this.ApplyEvent);
            this.Dispatcher.Register<MatchStartedEventDto>(this, this.ApplyEvent);
            this.Dispatcher.Register<MatchFinishedEventDto>(this, this.ApplyEvent);
            this.Dispatcher.Register<MatchCompletedEventDto>(this, this.ApplyEvent);
            this.Dispatcher.Register<MatchCancelledEventDto>(this, this.ApplyEvent);
            this.Dispatcher.Register<LicenseOptionsSetEventDto>(this, this.ApplyEvent);
        }

        /// <summary>
        /// Restores the fixture to its saved snapshot, or to an empty model, and raises no state
        /// change.
        /// </summary>
        private void OnFixtureCleared(FixtureClearedEventDto @event)
        {
            var aggregatedValue = this.GetOrCreateAggregatedValue(@event.FixtureId);

            // The snapshot is cloned again so later edits cannot change it, and it stays reusable
            // for the next clear. With no snapshot, the current model's IsSetupAutomatically is
            // read before the replacement, so that one setting carries over into the fresh model.
            aggregatedValue.ViewModel = aggregatedValue.OriginalViewModel?.Clone()
                                        ?? new GameSetupViewModel(aggregatedValue.ViewModel.IsSetupAutomatically);
            // With this flag cleared, AnyGameSetupEventsSaved returns false until another
            // LicenseOptionsSetEventDto arrives.
            aggregatedValue.ViewModel.LicenseOptionsSet = false;
        }

        /// <summary>
        /// Goes through GetViewModel, so asking about an unknown fixture creates its entry and
        /// refreshes the printer and original-fixture fields as a side effect.
        /// </summary>
        public bool AnyGameSetupEventsSaved(string fixtureId)
        {
            var viewModel = this.GetViewModel(fixtureId);
            return viewModel.LicenseOptionsSet;
        }

        /// <summary>
        /// Sets the flag that AnyGameSetupEventsSaved reports, so license options count as the
        /// marker that setup events were saved.
        /// </summary>
        private void ApplyEvent(LicenseOptionsSetEventDto @event)
        {
            var viewModel = GetViewModel(@event.FixtureId);
            viewModel.LicenseDetails = new LicenseDetailedInfo(@event.Options);
            viewModel.LicenseOptionsSet = true;
        }


        /// <summary>
        /// Stores the caller's own instance, not a clone, so later changes the caller makes to that
        /// object show up in the aggregate. The snapshot is left as it was. A null model throws
        /// before anything changes.
        /// </summary>
        public void ResetViewModel(string fixtureId, GameSetupViewModel gameSetupViewModel)
        {
            Guard.ArgumentNotNull(gameSetupViewModel, "gameSetupViewModel");

            var aggregatedValue = GetOrCreateAggregatedValue(fixtureId);
            aggregatedValue.ViewModel = gameSetupViewModel;
            aggregatedValue.ViewModel.FixtureId = fixtureId;
        }

        /// <summary>
        /// The snapshot is the result of Clone rather than the argument itself. OnFixtureCleared
        /// restores from it, and the live ViewModel is not affected.
        /// </summary>
        public void SetOriginalViewModel(string fixtureId, GameSetupViewModel gameSetupViewModel)
        {
            Guard.ArgumentNotNull(gameSetupViewModel, "gameSetupViewModel");
            var aggregatedValue = GetOrCreateAggregatedValue(fixtureId);
            aggregatedValue.OriginalViewModel = gameSetupViewModel.Clone();
        }

        /// <summary>
        /// Every call stamps FixtureId again, queries the installed printers and looks up the
        /// original fixture ID. Every event handler that uses it therefore pays for those lookups
        /// and refreshes those fields each time.
        /// </summary>
        public GameSetupViewModel GetViewModel(string fixtureId)
        {
            var aggregatedValue = GetOrCreateAggregatedValue(fixtureId);
            aggregatedValue.ViewModel.FixtureId = fixtureId;
            aggregatedValue.ViewModel.Config.PrintersNames = printersProvider?.GetInstalledPrinters() ?? new string[0];
            aggregatedValue.ViewModel.OriginalFixtureId = gameDataManager?.GetOriginalFixtureId(fixtureId);
            return aggregatedValue.ViewModel;
        }

        /// <summary>
        /// Nothing extra is done after a rebootstrap. OnStateChanged suppresses notifications while
        /// IsRebootstrapping is set, and this override raises none afterwards either.
        /// </summary>
        protected override void AfterRebootstrap(
            string fixtureId,
            ViewModelAggregatedValueWrapper<GameSetupViewModel> aggregatedValue)
        {
        }

        /// <summary>
        /// Replaces the whole statisticians array rather than merging. An empty event list leaves
        /// an empty array, and a null list makes Select throw before the model is touched.
        /// </summary>
        private void OnStatisticiansUpdated(StatisticiansUpdatedEventDto @event)
        {
            var viewModel = this.GetViewModel(@event.FixtureId);

            viewModel.Statisticians = @event.Statisticians.Select(
                s => new StatisticiansInfo.StatisticianViewModel
                {
                    Id = s.Id,
                    Name = s.Name,
                    Surname = s.Surname,
                    Role = s.Role
                }).ToArray();

            this.OnStateChanged(correlationId: @event.CorrelationId, fixtureId: @event.FixtureId);
        }

        private void OnGeneralInfoUpdated(GeneralGameDetailsUpdatedEventDto @event)
        {
            var viewModel = this.GetViewModel(@event.FixtureId);

            // The fields are written into the existing GeneralInfo object, so any other holder of
            // that object sees the new values.
            var generalInfoViewModel = viewModel.GeneralInfo;
            generalInfoViewModel.City = @event.GameDetails.City;
            generalInfoViewModel.CompetitionName = @event.GameDetails.CompetitionName;
            generalInfoViewModel.Country = @event.GameDetails.Country;
            generalInfoViewModel.Court = @event.GameDetails.Court;
            generalInfoViewModel.Number = @event.GameDetails.Number;
            // A missing scheduled value becomes the type's default value rather than staying
            // empty.
            generalInfoViewModel.ScheduledOn = @event.GameDetails.ScheduledOn.GetValueOrDefault();
            generalInfoViewModel.Venue = @event.GameDetails.Venue;
            generalInfoViewModel.SpectatorsCount = @event.GameDetails.SpectatorsCount;

            this.OnStateChanged(correlationId: @event.CorrelationId, fixtureId: @event.FixtureId);
        }

        private void OnOperatingModeUpdated(OperatingModeUpdatedEventDto @event)
        {
            var viewModel = this.GetViewModel(@event.FixtureId);

            // Swaps in a new OperatingModeViewModel, so a reference to the previous object does
            // not see the new flags.
            viewModel.OperatingMode = new OperatingModeViewModel
            {
                IsBackupComputer = @event.OperatingMode.IsBackupComputer,
                IsCapturingBackupLog = @event.OperatingMode.IsCapturingBackupLog
            };

            this.OnStateChanged(correlationId: @event.CorrelationId, fixtureId: @event.FixtureId);
        }

        private void OnGameSettingsUpdated(GameRulesUpdatedEventDto @event)
        {
            var viewModel = this.GetViewModel(@event.FixtureId);

            // Rules may be absent on a new or reset model, so it is created before the event's
            // rules are merged into it through Update.
            if (viewModel.Rules == null)
            {
                viewModel.Rules = new GameRulesViewModel();
            }

            viewModel.Rules.Update(@event.GameRules);

            this.OnStateChanged(correlationId: @event.CorrelationId, fixtureId: @event.FixtureId);
        }

        private void OnOfficialsUpdated(OfficialsUpdatedEventDto @event)
        {
            var gameSetupViewModel = this.GetViewModel(@event.FixtureId);

            // The names are shifted on purpose: the DTO's ExternalId becomes PersonId and
            // DwhExternalId becomes ExternalId. IsActive is the inverse of IsDeleted.
            gameSetupViewModel.Officials = @event.Officials.Select(
                    o => new OfficialViewModel
                         {
                             Name = o.Name,
                             Surname = o.Surname,
                             InternationalName = o.InternationalName,
                             InternationalSurname = o.InternationalSurname,
                             PersonId = o.ExternalId,
                             ExternalId = o.DwhExternalId,
                             OfficialType = o.OfficialType,
                             Country = o.NationalityCodeIoc,
                             ShirtNumber = o.ShirtNumber,
                             TvName = o.TvName,
                             Nickname = o.Nickname,
                             NamePronunciation = o.NamePronunciation,
                             IsActive = !o.IsDeleted
                         }).ToArray();

            // Called only after the officials array has been replaced, so it works on the new
            // list.
            gameSetupViewModel.EnsureOfficials();

            this.OnStateChanged(correlationId: @event.CorrelationId, fixtureId: @event.FixtureId);
        }

        private void OnTeamMembersUpdated(TeamMembersUpdatedEventDto @event)
        {
            // ToArray builds the member list before the view model is fetched, so a failure during
            // mapping leaves the model unchanged.
            var members = @event.Members.Select(
                m => new TeamMemberViewModel
                     {
                         Name = m.Name,
                         Surname = m.Surname,
                         InternationalName = m.InternationalName,
                         InternationalSurname = m.InternationalSurname,
                         PersonId = m.ExternalId,
                         ExternalId = m.DwhExternalId,
                         Type = m.Type,
                         Country = m.Country,
                         TvName = m.TvName,
                         Nickname = m.Nickname,
                         NamePronunciation = m.NamePronunciation,
                         IsActive = !m.IsDeleted
                     }).ToArray();

            var viewModel = this.GetViewModel(@event.FixtureId);
            // Two separate checks rather than a switch. An Unspecified or unknown team ID matches
            // neither, so the members are discarded but a state change is still raised. The
            // team-info handler throws in that case instead.
            if (@event.TeamId == TeamIdDto.Team1)
            {
                viewModel.Team1Members = members;
                // The team enum is passed as its integer value.
                viewModel.EnsureTeamMembers((int)TeamIdDto.Team1);
            }

            if (@event.TeamId == TeamIdDto.Team2)
            {
                viewModel.Team2Members = members;
                viewModel.EnsureTeamMembers((int)TeamIdDto.Team2);
            }

            this.OnStateChanged(correlationId: @event.CorrelationId, fixtureId: @event.FixtureId);
        }

        private void OnTeamPlayersUpdated(TeamPlayersUpdatedEventDto @event)
        {
            // The mapping is fully run by ToArray before the view model is read. An unparsable
            // gender or date of birth therefore throws with the team's players unchanged. PlayerId
            // is mapped to PlayingNumber, while ShirtNumber is copied as it is.
            var players = @event.Players.Select(
                    p => new PlayerViewModel
                    {
                        Name = p.Name,
                        Surname = p.Surname,
                        InternationalName = p.InternationalName,
                        InternationalSurname = p.InternationalSurname,
                        PersonId = p.ExternalId,
                        ExternalId = p.DwhExternalId,
                        Classification = p.Classification,
                        Height = p.Height,
                        IsActive = p.IsActive,
                        IsCaptain = p.IsCaptain,
                        Position = p.Position,
                        ShirtNumber = p.ShirtNumber,
                        PlayingNumber = p.PlayerId,
                        NationalityCodeIoc = p.NationalityCodeIoc,
                        Nickname = p.Nickname,
                        NamePronunciation = p.NamePronunciation,
                        TvName = p.TvName,
                        Nationality = p.Nationality,
                        NationalityCode = p.NationalityCode,
                        Gender = ConvertGenderToViewModel(p.Gender),
                        Dob = ConvertDateToViewModel(p.Dob),
                        ScoreboardName = p.ScoreboardName
                    }).ToArray();

            var viewModel = this.GetViewModel(@event.FixtureId);
            // Which team receives the players, and their order, are left to SetAndOrderPlayers.
            viewModel.SetAndOrderPlayers(@event.TeamId, players);

            this.OnStateChanged(correlationId: @event.CorrelationId, fixtureId: @event.FixtureId);
        }

        /// <summary>
        /// A null or blank value means no gender. Otherwise the enum name is matched without regard
        /// to case. Any value that TryParse rejects throws rather than being ignored. Enum.TryParse
        /// also accepts numeric strings, so a digit string passes even if it names no defined
        /// member.
        /// </summary>
        private static Gender? ConvertGenderToViewModel(string value)
        {
            if (string.IsNullOrWhiteSpace(value))
            {
                return null;
            }

            Gender gender;
            if (!Enum.TryParse(value, true, out gender))
            {
                throw new ArgumentOutOfRangeException("value", "Specified value is not recognized as valid gender specification.");
            }

            return gender;
        }

        /// <summary>
        /// A null or blank value means no date of birth. Otherwise the value must be exactly a
        /// four-digit year, a two-digit month and a two-digit day joined by literal hyphens,
        /// whatever the local culture. A single-digit month or a trailing time part makes
        /// ParseExact throw FormatException.
        /// </summary>
        private static DateTime? ConvertDateToViewModel(string value)
        {
            if (string.IsNullOrWhiteSpace(value))
            {
                return null;
            }

            var result = DateTime.ParseExact(value, "yyyy'-'MM'-'dd", DateTimeFormatInfo.InvariantInfo);
            return result;
        }

        private void OnTeamGeneralInformationUpdated(TeamGeneralInfoUpdatedEventDto @event)
        {
            var viewModel = this.GetViewModel(@event.FixtureId);

            // Unlike the members handler, an Unspecified or unknown team ID throws here before any
            // field changes and before any state change is raised.
            switch (@event.TeamId)
            {
                case TeamIdDto.Team1:
                    // The fields are copied into the existing Team1Info object rather than
                    // replacing it, so team fields this event does not carry are kept, such as
                    // ShootingDirection and BenchLocation.
                    viewModel.Team1Info.Name = @event.TeamInfo.Name;
                    viewModel.Team1Info.ShortName = @event.TeamInfo.ShortName;
                    viewModel.Team1Info.LongCode = @event.TeamInfo.LongCode;
                    viewModel.Team1Info.ShortCode = @event.TeamInfo.ShortCode;
                    viewModel.Team1Info.PrimaryColor = @event.TeamInfo.PrimaryColor;
                    viewModel.Team1Info.SecondaryColor = @event.TeamInfo.SecondaryColor;
                    viewModel.Team1Info.DwhTeamId = @event.TeamInfo.DwhTeamId;
                    break;
                case TeamIdDto.Team2:
                    viewModel.Team2Info.Name = @event.TeamInfo.Name;
                    viewModel.Team2Info.ShortName = @event.TeamInfo.ShortName;
                    viewModel.Team2Info.LongCode = @event.TeamInfo.LongCode;
                    viewModel.Team2Info.ShortCode = @event.TeamInfo.ShortCode;
                    viewModel.Team2Info.PrimaryColor = @event.TeamInfo.PrimaryColor;
                    viewModel.Team2Info.SecondaryColor = @event.TeamInfo.SecondaryColor;
                    viewModel.Team2Info.DwhTeamId = @event.TeamInfo.DwhTeamId;
                    break;
                case TeamIdDto.Unspecified:
                    throw new ArgumentOutOfRangeException("event", "Unspecified team ID encoutered in the event.");
                default:
                    throw new ArgumentOutOfRangeException("event", string.Format("Unexpected team ID encountered: {0}.", @event.TeamId));
            }

            this.OnStateChanged(correlationId: @event.CorrelationId, fixtureId: @event.FixtureId);
        }

        private void OnTeamShoutingDirectionUpdated(TeamShootingDirectionUpdatedEventDto @event)
        {
            var viewModel = this.GetViewModel(@event.FixtureId);

            // One event always carries both teams' directions, so both are overwritten together.
            viewModel.Team1Info.ShootingDirection = @event.Team1ShootingDirection;
            viewModel.Team2Info.ShootingDirection = @event.Team2ShootingDirection;

            this.OnStateChanged(correlationId: @event.CorrelationId, fixtureId: @event.FixtureId);
        }

        private void OnTeamBenchLocationUpdated(TeamBenchLocationUpdatedEventDto @event)
        {
            var gameSetupViewModel = this.GetViewModel(@event.FixtureId);

            // As with shooting direction, both teams' bench locations come from one event and are
            // written together.
            gameSetupViewModel.Team1Info.BenchLocation = @event.Team1BenchLocation;
            gameSetupViewModel.Team2Info.BenchLocation = @event.Team2BenchLocation;

            this.OnStateChanged(correlationId: @event.CorrelationId, fixtureId: @event.FixtureId);
        }

        /// <summary>
        /// The match-state handlers use GetOrCreateAggregatedValue directly. This skips
        /// GetViewModel's printer and original-fixture refresh and the FixtureId stamping, and no
        /// state change is raised.
        /// </summary>
        private void ApplyEvent(PregameStartedEventDto @event)
        {
            this.GetOrCreateAggregatedValue(@event.FixtureId).ViewModel.MatchState = MatchStateDto.PreGame;
        }

        private void ApplyEvent(MatchStartedEventDto @event)
        {
            this.GetOrCreateAggregatedValue(@event.FixtureId).ViewModel.MatchState = MatchStateDto.InGame;
        }

        private void ApplyEvent(MatchFinishedEventDto @event)
        {
            this.GetOrCreateAggregatedValue(@event.FixtureId).ViewModel.MatchState = MatchStateDto.Finished;
        }

        private void ApplyEvent(MatchCompletedEventDto @event)
        {
            this.GetOrCreateAggregatedValue(@event.FixtureId).ViewModel.MatchState = MatchStateDto.Completed;
        }

        private void ApplyEvent(MatchCancelledEventDto @event)
        {
            this.GetOrCreateAggregatedValue(@event.FixtureId).ViewModel.MatchState = MatchStateDto.Cancelled;
        }

        /// <summary>
        /// While a fixture's events are being replayed (IsRebootstrapping), per-event notifications
        /// are suppressed so listeners are not flooded. The model is still updated, because
        /// handlers have already mutated it before this call.
        /// </summary>
        private void OnStateChanged(Guid correlationId, string fixtureId)
        {
            var aggregatedValue = this.GetOrCreateAggregatedValue(fixtureId);
            if (!aggregatedValue.IsRebootstrapping)
            {
                this.RaiseStateChanged(correlationId, fixtureId);
            }
        }
    }
}
