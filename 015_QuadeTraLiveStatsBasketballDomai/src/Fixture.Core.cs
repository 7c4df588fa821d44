using System;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.Flagging;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.GameSetup;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.PostGameEdits;
using QuadeTra.LiveStats.Basketball.DataContracts.Resolvers;
using QuadeTra.LiveStats.Basketball.Domain.Extensions;
using QuadeTra.LiveStats.Basketball.Domain.GameActions;
using QuadeTra.LiveStats.Basketball.Domain.State;
using QuadeTra.LiveStats.Basketball.Rulesets;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.DataContracts.Events;

namespace QuadeTra.LiveStats.Basketball.Domain;

/// <summary>
/// The state of the fixture that the other parts of this class read and that no file of the part
/// declared, its constructor and its reset: written from their callers.
/// </summary>
public sealed partial class Fixture
{
    private readonly GameActionCollection _gameActions = new();
    private readonly KeyedList<Guid, SubstitutionGroup> _substitutionGroups = new();
    private TeamIdDto _possessionArrow;
    private bool _swapPossessionArrow;
    private TeamIdDto _ballPossession;
    private LicenseOptionsDto _licenseOptions;
    private bool _licenseOptionsEventProduced;
    private TimeSpan _matchDelay;
    private GeneralGameDetails _gameDetails;
    private IReadOnlyCollection<Official> _officials;
    private Core.ReadOnlySet<Statistician> _statisticians;
    private OperatingMode _operatingMode;
    private ScoreStatusDto _scoreStatus;
    private string[] _comments;
    private int _lastEventSequenceNo;
    private int? _lastPostGameEditsEventSeqNo;
    private long _lastLiveStatsId;

    /// <summary>
    /// The ruleset is the one the repository resolved for this fixture; the id of the aggregate is
    /// the fixture id.
    /// </summary>
    internal Fixture(string fixtureId, IGameRuleset gameRuleset, IEventBackwardsResolver eventBackwardsResolver)
        : base(fixtureId, fixtureId)
    {
        GameRuleset = gameRuleset;
        EventBackwardsResolver = eventBackwardsResolver;
        Initialize();
        RegisterEventHandlers();
    }

    private IEventBackwardsResolver EventBackwardsResolver { get; }

    internal PeriodAggregate PeriodAggregate { get; } = new();

    internal Period? CurrentPeriod => PeriodAggregate.CurrentPeriod;

    internal PeriodState? CurrentPeriodState => PeriodAggregate.CurrentPeriodState;

    internal Team Team1 { get; private set; }

    internal Team Team2 { get; private set; }

    internal MatchState MatchState { get; private set; }

    internal GameRules GameRules { get; private set; }

    internal ClockState GameClock { get; private set; }

    internal int? MatchStateFinishActionNo { get; private set; }

    /// <summary>
    /// Puts the fixture in its initial state: new fixtures and a cleared fixture start from here.
    /// </summary>
    private void Initialize()
    {
        var teams = Team.CreateTeams();
        Team1 = teams.Item1;
        Team2 = teams.Item2;
        _gameActions.Clear();
        _substitutionGroups.Clear();
        PeriodAggregate.Clear();
        // A new fixture is in pregame: StartPregame, DelayMatch and the pregame registrations all
        // require that state.
        MatchState = MatchState.PreGame;
        GameRules = null;
        GameClock = null;
        MatchStateFinishActionNo = null;
        _possessionArrow = TeamIdDto.Unspecified;
        _swapPossessionArrow = false;
        _ballPossession = TeamIdDto.Unspecified;
        _licenseOptions = null;
        _licenseOptionsEventProduced = false;
        _matchDelay = TimeSpan.Zero;
        _gameDetails = null;
        _officials = Array.Empty<Official>();
        _statisticians = new Core.ReadOnlySet<Statistician>(Array.Empty<Statistician>());
        _operatingMode = null;
        _scoreStatus = default;
        _comments = null;
        _lastLiveStatsId = 0;
    }

    /// <summary>
    /// Gives a new record the next live-stats id after every id the fixture already holds.
    /// </summary>
    internal long GetNextLiveStatsId() => ++_lastLiveStatsId;

    /// <summary>
    /// After a setup event, the last id is raised to the highest live-stats id among the teams,
    /// their players and members, the officials and the game details.
    /// </summary>
    private void UpdateLastLiveStatsId()
    {
        var ids = new[] { Team1, Team2 }
            .SelectMany(team => team.Players.Select(x => x.Id).Concat(team.Members.Select(x => x.Id)).Append(team.Details?.Id))
            .Concat(_officials.Select(x => x.Id))
            .Append(_gameDetails?.Id)
            .Where(id => id is not null)
            .Select(id => id.LiveStatsId);
        _lastLiveStatsId = Math.Max(_lastLiveStatsId, ids.DefaultIfEmpty().Max());
    }

    private void RegisterEventHandlers()
    {
        EventDispatcher.Register<EventDto>(this, ApplyEvent);
        EventDispatcher.Register<FixtureClearedEventDto>(this, OnFixtureCleared);
        EventDispatcher.Register<GameRulesUpdatedEventDto>(this, OnGameSettingsUpdated);
        EventDispatcher.Register<LicenseOptionsSetEventDto>(this, OnLicenseOptionsSet);
        EventDispatcher.Register<GeneralGameDetailsUpdatedEventDto>(this, OnGeneralInformationUpdated);
        EventDispatcher.Register<GeneralGameDetailsUpdatedEventDtoV2>(this, OnGeneralInformationUpdated);
        EventDispatcher.Register<OfficialsUpdatedEventDto>(this, OnOfficialsUpdated);
        EventDispatcher.Register<OfficialsUpdatedEventDtoV2>(this, OnOfficialsUpdated);
        EventDispatcher.Register<StatisticiansUpdatedEventDto>(this, OnStatisticiansUpdated);
        EventDispatcher.Register<OperatingModeUpdatedEventDto>(this, OnOperatingModeUpdated);
        EventDispatcher.Register<CommentsUpdatedEventDto>(this, OnCommentsUpdated);
        EventDispatcher.Register<TeamGeneralInfoUpdatedEventDto>(this, OnTeamGeneralInformationUpdated);
        EventDispatcher.Register<TeamGeneralInfoUpdatedEventDtoV2>(this, OnTeamGeneralInformationUpdated);
        EventDispatcher.Register<TeamPlayersUpdatedEventDto>(this, OnTeamPlayersUpdated);
        EventDispatcher.Register<TeamPlayersUpdatedEventDtoV2>(this, OnTeamPlayersUpdated);
        EventDispatcher.Register<TeamMembersUpdatedEventDto>(this, OnTeamMembersUpdated);
        EventDispatcher.Register<TeamMembersUpdatedEventDtoV2>(this, OnTeamMembersUpdated);
        EventDispatcher.Register<TeamBenchLocationUpdatedEventDto>(this, OnTeamBenchLocationUpdated);
        EventDispatcher.Register<TeamShootingDirectionUpdatedEventDto>(this, OnTeamShootingDirectionUpdated);
        EventDispatcher.Register<PossessionArrowChangedEventDto>(this, ApplyEvent);
        EventDispatcher.Register<BallPossessionChangedEventDto>(this, ApplyEvent);
        EventDispatcher.Register<ScoreStatusChangedEventDto>(this, ApplyEvent);
        EventDispatcher.Register<ActionOnHoldChangedEventDto>(this, ApplyEvent);
        EventDispatcher.Register<GameActionConfirmedEventDto>(this, ApplyEvent);
        EventDispatcher.Register<GameActionFieldLocationModifiedEventDto>(this, ApplyEvent);
        EventDispatcher.Register<GameActionRemovedEventDto>(this, ApplyEvent);
        EventDispatcher.Register<GameActionsFlagsModifiedEventDto>(this, ApplyEvent);
        EventDispatcher.Register<GameActionsMovedEventDto>(this, ApplyEvent);
        EventDispatcher.Register<GameActionTimeModifiedEventDto>(this, ApplyEvent);
        EventDispatcher.Register<PostGameEditsConfirmedEventDto>(this, ApplyEvent);
        RegisterMatchStateHandlers();
        RegisterPeriodStateHandlers();
        RegisterClockHandlers();
        RegisterShotsHandlers();
        RegisterFoulHandlers();
        RegisterFightingFoulHandlers();
        RegisterTurnoversHandlers();
        RegisterTimeoutsHandlers();
        RegisterSubstitutionHandlers();
        RegisterStartingFiveEventHandlers();
        RegisterParticipationHandlers();
        RegisterHeadCoachChallengeHandlers();
        RegisterJumpBallSituationEventHandlers();
    }
    private void CheckGameIsInGameState()
    {
        if (MatchState != MatchState.InGame)
        {
            ErrorCode.NotInGameState.Throw(Properties.Resources.NotInGameState);
        }
    }

    private void CheckGameIsInFinishedState()
    {
        if (MatchState.NotIn(MatchState.Finished, MatchState.Completed))
        {
            ErrorCode.GameIsNotFinished.Throw(Properties.Resources.NotInGameFinishedState);
        }
    }

    private void CheckIsGameSetupCompleted()
    {
        if (!Team1.IsSetupCompleted() || !Team2.IsSetupCompleted())
        {
            ErrorCode.SetupIsNotFinished.Throw(Properties.Resources.SetupIsNotFinished);
        }
    }

    /// <summary>
    /// The setup may change until the game has started: before and in pregame.
    /// </summary>
    private void CheckCanUpdateSetupInfo()
    {
        if (MatchState.NotIn(MatchState.NotStarted, MatchState.PreGame))
        {
            ErrorCode.CannotUpdateGameSetupAfterGameHasBeenStarted.Throw(Properties.Resources.CannotUpdateGameSetupAfterGameHasBeenStarted);
        }
    }

    private void CheckPeriodIsInProgress()
    {
        if (CurrentPeriod == null || CurrentPeriodState != PeriodState.Started)
        {
            ErrorCode.PeriodNotStarted.Throw(Properties.Resources.PeriodNotStarted);
        }
    }

    private void CheckPeriodIsConfirmedForSetup()
    {
        if (CurrentPeriod != null && CurrentPeriodState != PeriodState.Confirmed)
        {
            ErrorCode.CannotSetupNextPeriodUnlessCurrentPeriodIsConfirmed.Throw(Properties.Resources.CannotSetupNextPeriodUnlessCurrentPeriodIsConfirmed);
        }
    }

    /// <summary>
    /// Live actions are registered in a game in progress, within a period.
    /// </summary>
    private void CheckCanRegisterGameActions()
    {
        CheckGameIsInGameState();
        if (CurrentPeriod == null)
        {
            ErrorCode.PeriodNotStarted.Throw(Properties.Resources.PeriodNotStarted);
        }
    }

    /// <summary>
    /// Actions are inserted or edited once the game has started, including after it finished
    /// (post-game edits), never in pregame.
    /// </summary>
    private void CheckCanInsertOrEditGameActions()
    {
        if (MatchState == MatchState.PreGame)
        {
            ErrorCode.CannotEditOrInsertActionInPreGame.Throw(Properties.Resources.CannotEditOrInsertActionInPreGame);
        }

        if (MatchState.NotIn(MatchState.InGame, MatchState.Finished, MatchState.Completed))
        {
            ErrorCode.NotInGameState.Throw(Properties.Resources.NotInGameState);
        }
    }

    private void CheckCanRegisterSubstitutionOrParticipation()
    {
        if (MatchState.NotIn(MatchState.PreGame, MatchState.InGame, MatchState.Finished, MatchState.Completed))
        {
            ErrorCode.NotInGameState.Throw(Properties.Resources.NotInGameState);
        }
    }
    /// <summary>
    /// Retimes an action that has its own time. Descendants with their own time keep their offset
    /// (a parent moved from 4:30 to 4:20 takes a child at 4:28 to 4:18); the others take the new
    /// time. Setting the time the action already has publishes nothing.
    /// </summary>
    internal void SetGameActionTime(int actionId, TimeSpan gameClockTime)
    {
        var gameAction = GetGameAction(actionId);
        if (gameAction is not IGameActionTimeEdit)
        {
            throw ErrorCode.ActionDoesNotSupportOwnGameTime.Exception(Properties.Resources.ActionDoesNotSupportOwnGameTime);
        }

        gameAction.ValidateGameClockTime(gameClockTime);
        if (gameAction.OccuredAt(gameClockTime))
        {
            return;
        }

        var increment = gameClockTime - gameAction.GameTime.InGameTime;
        PublishEvent(new GameActionTimeModifiedEventDto(Id, actionId, gameClockTime));
        foreach (var descendant in gameAction.GetDescendants())
        {
            PublishEvent(new GameActionTimeModifiedEventDto(Id, descendant.Id,
                descendant is IGameActionTimeEdit ? (descendant.GameTime.InGameTime + increment).GetValueOrDefault() : gameClockTime));
        }

        // Retiming can change which action is last, so possession is derived again.
        ReCalculatePossession();
    }
    /// <summary>
    /// The details are validated first, so invalid details throw even when they equal the current
    /// ones; identical details publish nothing.
    /// </summary>
    internal void UpdateGeneralInformation(GeneralGameDetails newGameDetails)
    {
        if (string.IsNullOrWhiteSpace(newGameDetails.CompetitionName))
        {
            ErrorCode.MissingCompetitionName.Throw(Properties.Resources.MissingCompetitionName);
        }

        if (newGameDetails.SpectatorsCount < 0)
        {
            ErrorCode.InvalidSpectatorsCount.Throw(Properties.Resources.InvalidSpectatorsCount);
        }

        if (newGameDetails.Equals(_gameDetails))
        {
            return;
        }

        PublishEvent(new GeneralGameDetailsUpdatedEventDtoV2(Id, newGameDetails.ToDto()));
    }

    /// <summary>
    /// Needs the game details to be set first; an unchanged count publishes nothing.
    /// </summary>
    internal void UpdateSpectatorsCount(int spectatorsCount)
    {
        if (spectatorsCount < 0)
        {
            throw ErrorCode.InvalidSpectatorsCount.Exception(Properties.Resources.InvalidSpectatorsCount);
        }

        if (spectatorsCount != _gameDetails.SpectatorsCount)
        {
            PublishEvent(new GeneralGameDetailsUpdatedEventDtoV2(Id, _gameDetails.SetSpectatorsCount(spectatorsCount).ToDto()));
        }
    }
    /// <summary>
    /// An insert is placed against a primary action (a child such as a steal cannot anchor it), and
    /// its time must fit between the actions around it. Inserting after the last action of the
    /// running period is refused while that period is still open.
    /// </summary>
    private void ValidateInsertedActionTime(GameAction target, RelativeOrderDto relativeOrder, InsertTime insertTime)
    {
        if (target.GetParent() != null)
        {
            throw ErrorCode.PrimaryActionMustBeSpecifiedToSpecifyPositionForInsertedAction.Exception(
                Properties.Resources.PrimaryActionMustBeSpecifiedToSpecifyPositionForInsertedAction);
        }

        if (relativeOrder == RelativeOrderDto.Before)
        {
            target.ValidateInsertBeforeTime(insertTime, _gameActions.Previous(target));
            return;
        }

        var nextPrimaryAction = _gameActions.NextPrimary(target);
        if (nextPrimaryAction != null)
        {
            target.ValidateInsertAfterTime(insertTime, nextPrimaryAction);

            if (target.Period == CurrentPeriod && nextPrimaryAction.Period != CurrentPeriod && CurrentPeriodState != PeriodState.Ended)
            {
                throw ErrorCode.CannotInsertGameActionAfterLastBeforePeriodIsEnded.Exception(
                    Properties.Resources.CannotInsertGameActionAfterLastBeforePeriodIsEnded);
            }
        }
    }
}
