/*
 * Maintains one game setup view model per fixture and updates it from the event stream. The
 * constructor registers handlers for setup, team, official, starting five, match state and license
 * events. Version one events are converted to their version two form by the backwards resolver and
 * then share the same handler. Every handler goes through GetOrCreateAggregatedValue and changes
 * the model while holding a lock on that fixture's wrapper, and most of them then call
 * OnStateChanged to refresh foul types and notify subscribers. GetViewModel hands the model to
 * readers after filling in fields that come from printers and local game data rather than from
 * events.
 */
#nullable enable
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using QuadeTra.LiveStats.Aggregation.V2;
using QuadeTra.LiveStats.Basketball.Aggregators.Common;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.GameSetup;
using MatchStateControl = QuadeTra.LiveStats.Basketball.DataContracts.Events.MatchStateControl;
using static QuadeTra.LiveStats.Basketball.DataContracts.Extensions;
using QuadeTra.LiveStats.Basketball.DataContracts.Resolvers;
using QuadeTra.LiveStats.Basketball.Hubs.Extensions;
using QuadeTra.LiveStats.Basketball.Hubs.GameSetup.GameRules;
using QuadeTra.LiveStats.Basketball.Hubs.GameSetup.GeneralGameInfo;
using QuadeTra.LiveStats.Basketball.Hubs.GameSetup.OfficialsInfo;
using QuadeTra.LiveStats.Basketball.Hubs.GameSetup.TeamInfo;
using QuadeTra.LiveStats.Basketball.LocalStorage;
using QuadeTra.LiveStats.Configuration.Environments;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Reporting;

namespace QuadeTra.LiveStats.Basketball.Hubs.GameSetup;

/// <summary>
/// The aggregated value for each fixture is a wrapper holding the live ViewModel and an optional
/// OriginalViewModel snapshot; the wrapper instance is also the lock object for that fixture.
/// </summary>
public sealed class GameSetupReadModelAggregator : ReadModelAggregator<ViewModelAggregatedValueWrapper<GameSetupViewModel>>
{
    /// <summary>
    /// Supplies installed printer names, which GetViewModel copies into the config on every read.
    /// </summary>
    private readonly IPrintersProvider _printersProvider;
    /// <summary>
    /// Source of game data: the original fixture id, the display name format and the foul types
    /// from the game's local sport data.
    /// </summary>
    private readonly IGameDataManager _gameDataManager;
    /// <summary>
    /// Builds a fresh view model when a fixture is first seen, or when it is cleared and no
    /// original snapshot exists.
    /// </summary>
    private readonly GameSetupViewModelFactory _gameSetupViewModelFactory;
    private readonly LiveStatsEnvironment<Configuration.League> _environment;
    /// <summary>
    /// Converts version one event payloads into their version two form so that each event kind
    /// needs only one handler.
    /// </summary>
    private readonly IEventBackwardsResolver _eventBackwardsResolver;

    public GameSetupReadModelAggregator(IEventStreamSubscriber eventStreamSubscriber, IPrintersProvider printersProvider,
        IGameDataManager gameDataManager,
        GameSetupViewModelFactory gameSetupViewModelFactory,
        LiveStatsEnvironment<Configuration.League> environment, IEventBackwardsResolver eventBackwardsResolver)
        : base(eventStreamSubscriber)
    {
        _printersProvider = printersProvider;
        _gameDataManager = gameDataManager;
        _gameSetupViewModelFactory = gameSetupViewModelFactory;
        _environment = environment;
        _eventBackwardsResolver = eventBackwardsResolver;
        // Each event kind gets its own registration, including both versions of the same event.
        // Removing a line here means that event is silently never applied to the view model.
        Dispatcher.Register<StatisticiansUpdatedEventDto>(this, OnStatisticiansUpdated);
        Dispatcher.Register<FixtureClearedEventDto>(this, OnFixtureCleared);
        Dispatcher.Register<GeneralGameDetailsUpdatedEventDto>(this, OnGeneralInfoUpdated);
        Dispatcher.Register<GeneralGameDetailsUpdatedEventDtoV2>(this, OnGeneralInfoUpdated);
        Dispatcher.Register<TeamGeneralInfoUpdatedEventDto>(this, OnTeamGeneralInformationUpdated);
        Dispatcher.Register<TeamGeneralInfoUpdatedEventDtoV2>(this, OnTeamGeneralInformationUpdated);
        Dispatcher.Register<TeamPlayersUpdatedEventDto>(this, OnTeamPlayersUpdated);
        Dispatcher.Register<TeamPlayersUpdatedEventDtoV2>(this, OnTeamPlayersUpdated);
        Dispatcher.Register<TeamMembersUpdatedEventDto>(this, OnTeamMembersUpdated);
        Dispatcher.Register<TeamMembersUpdatedEventDtoV2>(this, OnTeamMembersUpdated);
        Dispatcher.Register<OfficialsUpdatedEventDto>(this, OnOfficialsUpdated);
        Dispatcher.Register<OfficialsUpdatedEventDtoV2>(this, OnOfficialsUpdated);
        Dispatcher.Register<TeamBenchLocationUpdatedEventDto>(this, OnTeamBenchLocationUpdated);
        Dispatcher.Register<TeamShootingDirectionUpdatedEventDto>(this, OnTeamShoutingDirectionUpdated);
        Dispatcher.Register<GameRulesUpdatedEventDto>(this, OnGameSettingsUpdated);
        Dispatcher.Register<OperatingModeUpdatedEventDto>(this, OnOperatingModeUpdated);
        // Registrations that use ApplyEvent resolve to different overloads by event type. Only the
        // starting five overloads raise a state change; the match state and license overloads
        // change the model without notifying.
        Dispatcher.Register<StartingFiveEditedEventDto>(this, ApplyEvent);
        Dispatcher.Register<StartingFiveUpdatedEventDto>(this, ApplyEvent);
        Dispatcher.Register<MatchStateControl.PregameStartedEventDto>(this, ApplyEvent);
        Dispatcher.Register<MatchStateControl.MatchStartedEventDto>(this, ApplyEvent);
        Dispatcher.Register<MatchStateControl.MatchFinishedEventDto>(this, ApplyEvent);
        Dispatcher.Register<MatchStateControl.MatchEarlyFinishedEventDto>(this, ApplyEvent);
        Dispatcher.Register<MatchStateControl.MatchCompletedEventDto>(this, ApplyEvent);
        Dispatcher.Register<MatchStateControl.MatchCancelledEventDto>(this, ApplyEvent);
        Dispatcher.Register<LicenseOptionsSetEventDto>(this, ApplyEvent);
    }

    /// <summary>
    /// Restores the fixture's model to its starting point. A clone of the stored original is used
    /// when one exists, so later edits leave the snapshot intact; otherwise a new model comes from
    /// the factory.
    /// </summary>
    private void OnFixtureCleared(FixtureClearedEventDto @event)
    {
        var aggregatedValue = GetOrCreateAggregatedValue(@event.FixtureId);
        lock (aggregatedValue)
        {
            aggregatedValue.ViewModel = aggregatedValue.OriginalViewModel is not null 
                ? aggregatedValue.OriginalViewModel.Clone() 
                : _gameSetupViewModelFactory.Create(@event.FixtureId); 
            // Clearing the fixture also clears the flag that AnyGameSetupEventsSaved reports. That
            // flag goes back to true only when a new LicenseOptionsSet event arrives.
            aggregatedValue.ViewModel.LicenseOptionsSet = false;
        }
    }

    /// <summary>
    /// This method is used to check whether any game setup events are saved in the local game setup details.
    /// </summary>
    public bool AnyGameSetupEventsSaved(string fixtureId)
    {
        var aggregatedValue = GetOrCreateAggregatedValue(fixtureId);
        lock (aggregatedValue)
        {
            // The result is just the license options flag. It is true after a
            // LicenseOptionsSetEventDto and false after a fixture clear or for a newly created
            // model.
            return aggregatedValue.ViewModel.LicenseOptionsSet;
        }
    }
    
    /// <summary>
    /// Replaces the live model with the given instance and stamps it with the fixture id. A null
    /// model throws before the aggregated value is looked up or created.
    /// </summary>
    public void ResetViewModel(string fixtureId, GameSetupViewModel gameSetupViewModel)
    {
        Guard.ArgumentNotNull(gameSetupViewModel, nameof(gameSetupViewModel));
        var aggregatedValue = GetOrCreateAggregatedValue(fixtureId);
        aggregatedValue.ViewModel = gameSetupViewModel;
        aggregatedValue.ViewModel.FixtureId = fixtureId;
    }
    
    /// <summary>
    /// Stores the result of Clone, not the passed instance, as the snapshot that OnFixtureCleared
    /// restores from. A null model throws.
    /// </summary>
    public void SetOriginalViewModel(string fixtureId, GameSetupViewModel gameSetupViewModel)
    {
        Guard.ArgumentNotNull(gameSetupViewModel, nameof(gameSetupViewModel));
        var aggregatedValue = GetOrCreateAggregatedValue(fixtureId);
        aggregatedValue.OriginalViewModel = gameSetupViewModel.Clone();
    }

    /// <summary>
    /// Returns the live model instance, not a copy, after refreshing fields that are not carried by
    /// events. The model is filled in under the fixture lock so it does not interleave with an
    /// event handler.
    /// </summary>
    public GameSetupViewModel GetViewModel(string fixtureId)
    {
        var aggregatedValue = GetOrCreateAggregatedValue(fixtureId);
        lock (aggregatedValue)
        {
            aggregatedValue.ViewModel.FixtureId = fixtureId;
            // With no printers provider the list becomes an empty array rather than null.
            aggregatedValue.ViewModel.Config.PrintersNames = _printersProvider?.GetInstalledPrinters() ?? Array.Empty<string>();
            aggregatedValue.ViewModel.OriginalFixtureId = _gameDataManager?.GetOriginalFixtureId(fixtureId);
            var game = _gameDataManager?.GetGame(fixtureId);
            // FoulTypes ends up null when there is no game data manager, no game for the fixture,
            // or no LocalData in the game's sport data.
            aggregatedValue.ViewModel.GeneralInfo.FoulTypes = game?.GetSportData<LocalData>()?.FoulTypes;
            if (game is not null)
            {
                // The display names format is set only when a game exists; otherwise the previous
                // value stays.
                aggregatedValue.ViewModel.DisplayNamesFormat = game.UiNamesFormat.ToEventNamesFormat();
            }

            return aggregatedValue.ViewModel;
        }
    }

    /// <summary>
    /// Stores the converted license details and raises the flag that AnyGameSetupEventsSaved
    /// reports.
    /// </summary>
    private void ApplyEvent(LicenseOptionsSetEventDto @event) => UpdateViewModel(@event.FixtureId, fixtureSetup =>
    {
        fixtureSetup.LicenseDetails = @event.Options.ToHubLicenseDetailedInfo();
        fixtureSetup.LicenseOptionsSet = true;
    });

    private void OnStatisticiansUpdated(StatisticiansUpdatedEventDto @event)
    {
        UpdateViewModel(@event.FixtureId, fixtureSetup =>
        {
            // Replaces the whole statisticians list with the event's list, so a statistician
            // missing from the event is removed rather than kept.
            fixtureSetup.Statisticians = @event.Statisticians.Select(s => new StatisticiansInfo.StatisticianViewModel
            {
                Id = s.Id,
                Name = s.Name,
                Surname = s.Surname,
                Role = s.Role
            }).ToArray();
        });
        OnStateChanged(@event.Metadata.CorrelationId, @event.FixtureId);
    }
    
    private void OnGeneralInfoUpdated(GeneralGameDetailsUpdatedEventDto @event) => OnGeneralInfoUpdated(_eventBackwardsResolver.ResolveGameDetails(@event));

    /// <summary>
    /// Copies the game details field by field onto the existing GeneralInfo object rather than
    /// replacing it. Fields not listed here, such as FoulTypes, keep their values.
    /// </summary>
    private void OnGeneralInfoUpdated(GeneralGameDetailsUpdatedEventDtoV2 @event)
    {
        UpdateViewModel(@event.FixtureId, fixtureSetup =>
        {
            var generalInfo = fixtureSetup.GeneralInfo;
            generalInfo.Id = @event.GameDetails.Id.ToHubSetupId();
            generalInfo.Number = @event.GameDetails.GameNumber;
            generalInfo.City = @event.GameDetails.City;
            generalInfo.CompetitionName = @event.GameDetails.CompetitionName;
            generalInfo.Country = @event.GameDetails.Country;
            generalInfo.Court = @event.GameDetails.Court;
            // A missing scheduled time becomes default(DateTime), that is, DateTime.MinValue,
            // instead of null.
            generalInfo.ScheduledOn = @event.GameDetails.ScheduledOn ?? default(DateTime);
            generalInfo.Venue = @event.GameDetails.Venue;
            generalInfo.SpectatorsCount = @event.GameDetails.SpectatorsCount;
            generalInfo.IsConferenceGame = @event.GameDetails.IsConferenceGame;
            generalInfo.Gender = @event.GameDetails.Gender.ToHubGender();
            generalInfo.IsNeutralVenue = @event.GameDetails.IsNeutralVenue;
            generalInfo.CompetitionNameInternational = @event.GameDetails.CompetitionNameInternational;
            generalInfo.VenueNameInternational = @event.GameDetails.VenueNameInternational;
            generalInfo.LeagueAbbrev = @event.GameDetails.LeagueAbbreviation;
            generalInfo.GameType = @event.GameDetails.GameType;
            generalInfo.CourtType = @event.GameDetails.CourtType;
        });
        OnStateChanged(@event.Metadata.CorrelationId, @event.FixtureId);
    }

    private void OnOperatingModeUpdated(OperatingModeUpdatedEventDto @event)
    {
        UpdateViewModel(@event.FixtureId, viewModel =>
        {
            // A new operating mode object replaces the old one, so both flags always come from the
            // same event.
            viewModel.OperatingMode = new OperatingMode.OperatingModeViewModel
            {
                IsBackupComputer = @event.OperatingMode.IsBackupComputer,
                IsCapturingBackupLog = @event.OperatingMode.IsCapturingBackupLog
            };
        });
        OnStateChanged(@event.Metadata.CorrelationId, @event.FixtureId);
    }

    private void OnGameSettingsUpdated(GameRulesUpdatedEventDto @event)
    {
        UpdateViewModel(@event.FixtureId, fixtureSetup =>
        {
            // Rules is created on first use, so the update works on a model that has never had
            // rules.
            fixtureSetup.Rules ??= new GameRulesViewModel();
            fixtureSetup.Rules.Update(@event.GameRules);
        });
        OnStateChanged(@event.Metadata.CorrelationId, @event.FixtureId);
    }

    private void OnOfficialsUpdated(OfficialsUpdatedEventDto @event) => OnOfficialsUpdated(_eventBackwardsResolver.ResolveOfficials(@event));

    private void OnOfficialsUpdated(OfficialsUpdatedEventDtoV2 @event)
    {
        UpdateViewModel(@event.FixtureId, fixtureSetup =>
        {
            // Rebuilds the whole officials list from the event. IsActive is the inverse of the
            // event's deleted flag, so deleted officials stay in the list but are marked inactive.
            fixtureSetup.Officials = @event.Officials.Select(o => new OfficialViewModel
            {
                Id = o.Id.ToHubSetupId(),
                Name = o.Name,
                Surname = o.Surname,
                InternationalName = o.InternationalName,
                InternationalSurname = o.InternationalSurname,
                OfficialType = o.OfficialType,
                Country = o.NationalityCodeIoc,
                ShirtNumber = o.ShirtNumber,
                TvName = o.TvName,
                Nickname = o.Nickname,
                NamePronunciation = o.NamePronunciation,
                IsActive = !o.IsDeleted
            }).ToArray();
            // Officials are rebuilt from Rules.OfficialCardinalities. Rules is created here when
            // it is still null, as OnGameSettingsUpdated does.
            fixtureSetup.Rules ??= new GameRulesViewModel();
            fixtureSetup.EnsureOfficials(fixtureSetup.Rules.OfficialCardinalities);
        });
        OnStateChanged(@event.Metadata.CorrelationId, @event.FixtureId);
    }
    
    private void OnTeamMembersUpdated(TeamMembersUpdatedEventDto @event) => OnTeamMembersUpdated(_eventBackwardsResolver.ResolveTeamMembers(@event));

    /// <summary>
    /// The member list is built before the lock is taken and holds the inverse of the deleted flag
    /// as IsActive, as the officials handler does.
    /// </summary>
    private void OnTeamMembersUpdated(TeamMembersUpdatedEventDtoV2 @event)
    {
        var members = @event.Members.Select(m => new TeamMemberViewModel
        {
            Id = m.Id.ToHubSetupId(),
            Name = m.Name,
            Surname = m.Surname,
            InternationalName = m.InternationalName,
            InternationalSurname = m.InternationalSurname,
            Type = m.Type,
            Country = m.Country,
            TvName = m.TvName,
            Nickname = m.Nickname,
            NamePronunciation = m.NamePronunciation,
            IsActive = !m.IsDeleted,
            License = m.License
        }).ToArray();
        UpdateViewModel(@event.FixtureId, fixtureSetup =>
        {
            // Only Team1 and Team2 are matched. Any other team id leaves both member lists
            // unchanged, yet the state change below is still raised.
            if (@event.TeamId == TeamIdDto.Team1)
            {
                fixtureSetup.Team1Members = members;
                // After the list is assigned, EnsureTeamMembers is called with the team number, 1
                // or 2.
                fixtureSetup.EnsureTeamMembers(1);
            }
            else if (@event.TeamId == TeamIdDto.Team2)
            {
                fixtureSetup.Team2Members = members;
                fixtureSetup.EnsureTeamMembers(2);
            }
        });
        OnStateChanged(@event.Metadata.CorrelationId, @event.FixtureId);
    }

    private void OnTeamPlayersUpdated(TeamPlayersUpdatedEventDto @event) => OnTeamPlayersUpdated(_eventBackwardsResolver.ResolveTeamPlayers(@event));

    private void OnTeamPlayersUpdated(TeamPlayersUpdatedEventDtoV2 @event)
    {        
        // This invocation needs to be done before acquiring the aggregated value's lock due to a possible dead-lock.
        var aggregatedValue = GetOrCreateAggregatedValue(@event.FixtureId);
        // Collects the LiveStatsIds of the current starters so starter status survives the list
        // replacement. For example, if A and B are starters and the event brings A and C, then A
        // stays a starter and C is not one.
        var starters = aggregatedValue.ViewModel.GetPlayers(@event.TeamId).Where(x => x.IsStarter).Select(y => y.Id.LiveStatsId).ToList();
        // Each incoming player becomes a new view model. Gender and date of birth are parsed here,
        // so a bad value throws before any change is made to the fixture.
        var players = @event.Players.Select(p => new PlayerViewModel
        {
            Id = p.Id.ToHubSetupId(),
            Name = p.Name,
            Surname = p.Surname,
            InternationalName = p.InternationalName,
            InternationalSurname = p.InternationalSurname,
            Classification = p.Classification,
            Height = p.Height,
            IsActive = p.IsActive,
            IsCaptain = p.IsCaptain,
            Position = p.Position,
            ShirtNumber = p.ShirtNumber,
            PlayingNumber = p.Pno,
            NationalityCodeIoc = p.NationalityCodeIoc,
            Nickname = p.Nickname,
            NamePronunciation = p.NamePronunciation,
            TvName = p.TvName,
            Nationality = p.Nationality,
            NationalityCode = p.NationalityCode,
            Gender = ConvertGenderToViewModel(p.Gender),
            Dob = ConvertDateToViewModel(p.Dob),
            ScoreboardName = p.ScoreboardName,
            Year = p.Year.ToHubPlayerYear(),
            SportClass = p.SportClass,
            License = p.License,
            IsStarter = starters.Contains(p.Id.LiveStatsId)
        }).ToArray();

        UpdateViewModel(@event.FixtureId, fixtureSetup =>
        {
            // Must run before SetAndOrderPlayers, because it reads the shirt numbers from the
            // team's current players, which that call replaces.
            AddHomeAwayShirtNumbersForPlayers(fixtureSetup, players, @event.TeamId);
            fixtureSetup.SetAndOrderPlayers(@event.TeamId, players);
            fixtureSetup.SetShirtSet(@event.TeamId, @event.ShirtSet);
            // Here the state change is raised inside the update callback, while the fixture lock
            // is still held, unlike most handlers, which raise it after UpdateViewModel returns.
            OnStateChanged(@event.GetCorrelationId(), @event.FixtureId);
        });
    }

    /// <summary>
    /// Copies HomeShirtNumber and AwayShirtNumber from the team's current players onto incoming
    /// players with the same Id. Incoming players with no match keep whatever the constructor gave
    /// them.
    /// </summary>
    private static void AddHomeAwayShirtNumbersForPlayers(GameSetupViewModel model, IEnumerable<PlayerViewModel> players, TeamIdDto teamId)
    {
        //Add home/away shirts information.
        var teamOnScorePlayers = (teamId == TeamIdDto.Team1 ? model.Team1Players : model.Team2Players)
            .Where(p => p is not null && !p.Id.IsEmpty())
            .ToDictionary(k => k.Id, v => v);
        foreach (var player in players)
        {
            if (teamOnScorePlayers.TryGetValue(player.Id, out var teamOnScorePlayer))
            {
                player.HomeShirtNumber = teamOnScorePlayer.HomeShirtNumber;
                player.AwayShirtNumber = teamOnScorePlayer.AwayShirtNumber;
            }
        }
    }

    /// <summary>
    /// A null, empty or whitespace value maps to null. Otherwise the value is parsed into the
    /// Gender enum case-insensitively, so "male" and "MALE" give the same result. Enum.TryParse
    /// also accepts numeric strings, and any other text throws ArgumentOutOfRangeException.
    /// </summary>
    private static Gender? ConvertGenderToViewModel(string? value)
    {
        if (string.IsNullOrWhiteSpace(value))
        {
            return null;
        }

        if (!Enum.TryParse<Gender>(value, ignoreCase: true, out var gender))
        {
            throw new ArgumentOutOfRangeException(nameof(value), "Specified value is not recognized as valid gender specification.");
        }

        return gender;
    }

    /// <summary>
    /// Only the exact form year-month-day with dashes is accepted, for example "1998-04-23", which
    /// becomes midnight of that day. Blank input gives null, and any other format makes ParseExact
    /// throw a FormatException.
    /// </summary>
    private static DateTime? ConvertDateToViewModel(string? value)
    {
        if (string.IsNullOrWhiteSpace(value))
        {
            return null;
        }

        return DateTime.ParseExact(value, "yyyy'-'MM'-'dd", DateTimeFormatInfo.InvariantInfo);
    }

    private void OnTeamGeneralInformationUpdated(TeamGeneralInfoUpdatedEventDto @event) => OnTeamGeneralInformationUpdated(_eventBackwardsResolver.ResolveTeamDetails(@event));

    /// <summary>
    /// Routes the team info to Team1Info or Team2Info. An unspecified or unknown team id throws
    /// inside the update callback, and this handler never raises a state change.
    /// </summary>
    private void OnTeamGeneralInformationUpdated(TeamGeneralInfoUpdatedEventDtoV2 @event) => UpdateViewModel(@event.FixtureId, fixtureSetup =>
    {
        switch (@event.TeamId)
        {
            case TeamIdDto.Team1:
                UpdateTeamInfo(fixtureSetup.Team1Info, @event.TeamInfo);
                break;
            case TeamIdDto.Team2:
                UpdateTeamInfo(fixtureSetup.Team2Info, @event.TeamInfo);
                break;
            case TeamIdDto.Unspecified:
                throw new ArgumentOutOfRangeException(nameof(@event), "Unspecified team ID encountered in the event.");
            default:
                throw new ArgumentOutOfRangeException(nameof(@event), $"Unexpected team ID encountered: {@event.TeamId}.");
        }
    });

    /// <summary>
    /// A null team model is skipped silently. Otherwise the fields are overwritten in place on the
    /// existing object; ShootingDirection and BenchLocation are not touched.
    /// </summary>
    private static void UpdateTeamInfo(GeneralTeamViewModel? teamModel, TeamGeneralInfoDtoV2 teamDto)
    {
        if (teamModel == null)
        {
            return;
        }
        teamModel.TeamId = teamDto.Id.ToHubSetupId();
        teamModel.Name = teamDto.Name;
        teamModel.ShortName = teamDto.ShortName;
        teamModel.LongCode = teamDto.LongCode;
        teamModel.ShortCode = teamDto.ShortCode;
        teamModel.PrimaryColor = teamDto.PrimaryColor;
        teamModel.SecondaryColor = teamDto.SecondaryColor;
        teamModel.CompetitionWins = teamDto.CompetitionWins;
        teamModel.CompetitionLosses = teamDto.CompetitionLosses;
        teamModel.ConferenceWins = teamDto.ConferenceWins;
        teamModel.ConferenceLosses = teamDto.ConferenceLosses;
        teamModel.TeamAdvantage = teamDto.TeamAdvantage.ToHubTeamAdvantage();
        teamModel.IsExhibitionGame = teamDto.IsExhibitionGame;
    }

    /// <summary>
    /// Both teams' shooting directions are set from one event. The state change is raised inside
    /// the update callback.
    /// </summary>
    private void OnTeamShoutingDirectionUpdated(TeamShootingDirectionUpdatedEventDto @event) => UpdateViewModel(@event.FixtureId, fixtureSetup =>
    {
        fixtureSetup.Team1Info.ShootingDirection = @event.Team1ShootingDirection;
        fixtureSetup.Team2Info.ShootingDirection = @event.Team2ShootingDirection;
        OnStateChanged(@event.Metadata.CorrelationId, @event.FixtureId);
    });

    /// <summary>
    /// Both teams' bench locations are set from one event, and the notification is raised inside
    /// the callback.
    /// </summary>
    private void OnTeamBenchLocationUpdated(TeamBenchLocationUpdatedEventDto @event) => UpdateViewModel(@event.FixtureId, fixtureSetup =>
    {
        fixtureSetup.Team1Info.BenchLocation = @event.Team1BenchLocation;
        fixtureSetup.Team2Info.BenchLocation = @event.Team2BenchLocation;
        OnStateChanged(@event.Metadata.CorrelationId, @event.FixtureId);
    });

    private void ApplyEvent(StartingFiveUpdatedEventDto @event) => UpdateViewModel(@event.FixtureId, fixtureSetup =>
    {
        // Every player's starter flag is recomputed from the event's list by LiveStatsId. Players
        // not listed are cleared, so the event sets the full starting five rather than adding to
        // it.
        fixtureSetup.Team1Players.ForEach(p => p.IsStarter = @event.Team1StartingFive.Contains(p.Id.LiveStatsId));
        fixtureSetup.Team2Players.ForEach(p => p.IsStarter = @event.Team2StartingFive.Contains(p.Id.LiveStatsId));
        OnStateChanged(@event.GetCorrelationId(), @event.FixtureId);
    });
    
    private void ApplyEvent(StartingFiveEditedEventDto @event) => UpdateViewModel(@event.FixtureId, fixtureSetup =>
    {
        // The edited event is applied the same way as the updated event: every player is re-marked
        // from the listed LiveStatsIds.
        fixtureSetup.Team1Players.ForEach(p => p.IsStarter = @event.Team1StartingFive.Contains(p.Id.LiveStatsId));
        fixtureSetup.Team2Players.ForEach(p => p.IsStarter = @event.Team2StartingFive.Contains(p.Id.LiveStatsId));
        OnStateChanged(@event.GetCorrelationId(), @event.FixtureId);
    });

    private void ApplyEvent(MatchStateControl.PregameStartedEventDto @event) => UpdateViewModel(@event.FixtureId, fixtureSetup =>
    {
        // Match state handlers only set the state; they call SetMatchState with the match state
        // and, for finishes, a finish kind, and raise no state change.
        fixtureSetup.SetMatchState(MatchStateDto.PreGame);
    });

    private void ApplyEvent(MatchStateControl.MatchStartedEventDto @event) => UpdateViewModel(@event.FixtureId, fixtureSetup =>
    {
        fixtureSetup.SetMatchState(MatchStateDto.InGame);
    });

    private void ApplyEvent(MatchStateControl.MatchFinishedEventDto @event) => UpdateViewModel(@event.FixtureId, fixtureSetup =>
    {
        // A regular finish and an early finish both set the Finished state and differ only in the
        // finish kind passed.
        fixtureSetup.SetMatchState(MatchStateDto.Finished, FinishStateDto.Regular);
    });

    private void ApplyEvent(MatchStateControl.MatchEarlyFinishedEventDto @event) => UpdateViewModel(@event.FixtureId, fixtureSetup =>
    {
        fixtureSetup.SetMatchState(MatchStateDto.Finished, FinishStateDto.Early);
    });

    private void ApplyEvent(MatchStateControl.MatchCompletedEventDto @event) => UpdateViewModel(@event.FixtureId, fixtureSetup =>
    {
        fixtureSetup.SetMatchState(MatchStateDto.Completed);
    });

    private void ApplyEvent(MatchStateControl.MatchCancelledEventDto @event) => UpdateViewModel(@event.FixtureId, fixtureSetup => 
    {
        fixtureSetup.SetMatchState(MatchStateDto.Cancelled);
    });

    /// <summary>
    /// Refreshes foul types and then notifies subscribers through the base class. Nothing happens
    /// while the fixture is rebootstrapping, so no notifications go out for events replayed then.
    /// </summary>
    private void OnStateChanged(Guid correlationId, string fixtureId)
    {
        var aggregatedValue = GetOrCreateAggregatedValue(fixtureId);
        if (aggregatedValue.IsRebootstrapping)
        {
            return;
        }
        lock (aggregatedValue)
        {
            // As in GetViewModel, GetGame may return null for the fixture.
            aggregatedValue.ViewModel.GeneralInfo.FoulTypes = _gameDataManager?.GetGame(fixtureId)?.GetSportData<LocalData>()?.FoulTypes;
        }
        // Raised after the lock is released, so subscribers that call GetViewModel can take the
        // same lock.
        base.RaiseStateChanged(correlationId, fixtureId);
    }

    /// <summary>
    /// Every event change goes through here, so it is applied under the same fixture lock that
    /// GetViewModel takes.
    /// </summary>
    private void UpdateViewModel(string fixtureId, Action<GameSetupViewModel> action)
    {
        var aggregatedValue = GetOrCreateAggregatedValue(fixtureId);
        lock (aggregatedValue)
        {
            action(aggregatedValue.ViewModel);
        }
    }
    
    /// <summary>
    /// Builds the first aggregated value for a fixture from a factory model stamped with the
    /// fixture id. No OriginalViewModel is set, so a fixture clear falls back to the factory until
    /// SetOriginalViewModel is called.
    /// </summary>
    protected override ViewModelAggregatedValueWrapper<GameSetupViewModel> CreateAggregatedValue(string fixtureId)
    {
        var viewModel = _gameSetupViewModelFactory.Create(fixtureId);
        viewModel.FixtureId = fixtureId;
        return new ViewModelAggregatedValueWrapper<GameSetupViewModel>
        {
            ViewModel = viewModel
        };
    }

    /// <summary>
    /// No extra work is done after a rebootstrap; the model keeps whatever the replayed events
    /// produced.
    /// </summary>
    protected override void AfterRebootstrap(string fixtureId, ViewModelAggregatedValueWrapper<GameSetupViewModel> aggregatedValue)
    {
    }
}
