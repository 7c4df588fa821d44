/*
 * Keeps the running state of one football game and turns setup, officials, team, lineup, pitch,
 * weather, kick-off and phase events into data-warehouse messages. Setup, officials and team
 * messages are created on first use, changed through a callback and then appended to the sequence
 * log. Action messages are passed to LogCreatedMessage or LogEditedMessage, and some are stored in
 * the action message log under a DomainToDwhMappingKey so later events can find and edit them.
 * Period and starter data are read from the injected aggregators for FixtureId, and readers pull
 * messages back by sequence id.
 */
namespace QuadeTra.LiveStats.Football.DataWarehouse.LiveStream.Aggregation;

using System;
using System.Collections.Generic;
using System.Linq;
using DataContracts;
using GameTime = DataContracts.GameTime;
using Player = DataContracts.Player;
using Statistician = DataContracts.Statistician;
using IdMessageBase = QuadeTra.LiveStats.DataWarehouse.LiveStream.DataContracts.IdMessageBase;
using Extensions = QuadeTra.LiveStats.Football.DataWarehouse.LiveStream.Extensions;
using PlayingPosition = DataContracts.PlayingPosition;
using QuadeTra.LiveStats.Aggregation;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Football.Aggregators.ActionLog;
using QuadeTra.LiveStats.Football.Aggregators.ActivePeriod;
using QuadeTra.LiveStats.Football.Aggregators.GameSetup;
using QuadeTra.LiveStats.Football.Aggregators.PitchState;
using QuadeTra.LiveStats.Football.Aggregators.PlayersOnPitchCalculator;
using QuadeTra.LiveStats.Football.Aggregators.ScoreStats;
using QuadeTra.LiveStats.Football.Domain.Events;
using QuadeTra.LiveStats.Football.Domain.Events.Setup.Models;
using QuadeTra.LiveStats.Publish;
using QuadeTra.LiveStats.Utils;
using Translators;
using EventTranslator = Translators.EventTranslator;
using PlayingPhase = DataContracts.Phase;

public sealed partial class GameValue : AggregatedValueBase
{
    private bool _isGameInterrupted;
    /// <summary>
    /// Null until the first setup or rules update, when UpdateSetupMessage creates it with default
    /// periods.
    /// </summary>
    private SetupMessage? _setupMessage;
    private OfficialsMessage? _officialsMessage;
    /// <summary>
    /// Null until the first team update; it is only added to the sequence log once both teams have
    /// details and players.
    /// </summary>
    private TeamsMessage? _teamMessage;

    private readonly PhaseAggregator _phaseAggregator;
    private readonly IPlayersOnPitchCalculator _playersOnPitchCalculator;
    private readonly IScoreCalculator _scoreCalculator;
    private readonly ActionLogAggregator _actionLogAggregator;
    private readonly GameSetupAggregator _gameSetupAggregator;
    private int _teamOneScore;
    private int _teamTwoScore;

    private int _teamOnePenaltyShootoutScore;
    private int _teamTwoPenaltyShootoutScore;
    private DateTime? _gameStartTimeUtc;
    private DateTime? _gameEndTimeUtc;
    private GameTime? _lastPhaseEndGameTime;
    private int? _lastPhaseEndDomainActionId;

    private int? _spectatorsCount;
    private int? _temperatureInCelsius;

    private StatsTypes _unreliableStats;

    private readonly ActionMessageLog _gameActionMessages;
    private readonly MessageSequenceLog _sequenceLog;
    private readonly DangerZoneCalculator _dangerZoneCalculator;

    private Side _teamOneAttackDirection;
    private Side _teamTwoAttackDirection;
    private bool _isTradingEnabled;

    /// <summary>
    /// A null message or team list gives a null count, which is not equal to 2, so the result is
    /// false until exactly two teams each have Detail and Players set.
    /// </summary>
    private bool IsTeamsSetupCompleted() =>
        _teamMessage?.Teams?.Count(IsTeamSetupCompleted) == 2;

    private static bool IsTeamSetupCompleted(Team team) =>
        team.Detail != null && team.Players != null;

    public int LastSequenceId => _sequenceLog.LastSequenceId();

    public int? GameCompleteMessageId => _sequenceLog.GameCompleteMessageId;

    public GameStateDto State { get; private set; }

    private RiskStatus riskStatus { get; } = new RiskStatus();

    public GameValue(
        PhaseAggregator phaseAggregator,
        IPlayersOnPitchCalculator playersOnPitchCalculator,
        IScoreCalculator scoreCalculator,
        ActionLogAggregator actionLogAggregator,
        GameSetupAggregator gameSetupAggregator)
    {
        _phaseAggregator = phaseAggregator;
        _playersOnPitchCalculator = playersOnPitchCalculator;
        _scoreCalculator = scoreCalculator;
        _actionLogAggregator = actionLogAggregator;
        _gameSetupAggregator = gameSetupAggregator;

        _sequenceLog = new MessageSequenceLog();
        _gameActionMessages = new ActionMessageLog();
        _dangerZoneCalculator = new DangerZoneCalculator();
    }

    /// <summary>
    /// Unless post-game messages are asked for, GameCompleteMessageId is passed as the limit;
    /// passing null lifts that limit, so the post-game messages are included too.
    /// </summary>
    public IdMessageBase[] GetActionMessagesFromSequenceId(
        int messageSequenceId,
        bool includePostGameMessages = false)
    {
        return _sequenceLog.GetMessagesBySequenceId(messageSequenceId,
            includePostGameMessages ? null : GameCompleteMessageId);
    }

    /// <summary>
    /// Stores a blank ActionMessage under the key so that later GetActionMessage lookups with the
    /// same key find a placeholder. SetupPhase pairs this with RemoveEmptyAction in
    /// DeletePhaseSetup.
    /// </summary>
    internal void AddEmptyAction(int actionId)
    {
        AddEmptyAction(new DomainToDwhMappingKey(actionId));
    }

    internal void AddEmptyAction(DomainToDwhMappingKey mappingKey)
    {
        var actionMessage = new ActionMessage();
        _gameActionMessages.Add(actionMessage, mappingKey);
    }

    internal void RemoveEmptyAction(int actionId)
    {
        RemoveEmptyAction(new DomainToDwhMappingKey(actionId));
    }

    internal void RemoveEmptyAction(DomainToDwhMappingKey mappingKey)
    {
        // Finds the placeholder by its mapping key, then removes it from the log by the message's
        // own Id.
        var actionMessage = GetActionMessage(mappingKey);
        _gameActionMessages.Remove(actionMessage.Id);
    }

    /// <summary>
    /// Publishes every time, even when the count has not changed, unlike the overload below.
    /// </summary>
    public void UpdateSummary(int newSpectatorsCount)
    {
        _spectatorsCount = newSpectatorsCount;
        PublishSummaryMessage();
    }

    public void UpdateSummary(int? newSpectatorsCount, int? temperature, TemperatureUnit temperatureUnit)
    {
        int? newTemperatureInCelsius = GetTemperatureInCelsius(temperature, temperatureUnit);

        // The comparison uses the converted Celsius value, so a temperature that converts to the
        // stored value and an unchanged spectator count publish nothing. For example, 500
        // spectators and 18 °C sent again give an early return.
        if (_spectatorsCount == newSpectatorsCount && _temperatureInCelsius == newTemperatureInCelsius)
        {
            return;
        }

        _spectatorsCount = newSpectatorsCount;
        _temperatureInCelsius = newTemperatureInCelsius;
        PublishSummaryMessage();
    }

    public void UpdateGameDetails(bool? isNeutralVenue, bool? isConferenceGame)
    {
        UpdateSetupMessage(message =>
        {
            message.AtNeutralVenue = isNeutralVenue;
            message.InConference = isConferenceGame;
        });
    }

    /// <summary>
    /// The int casts drop fractions: a half length of 45.5 minutes is stored as 45, and a sin-bin
    /// time of 600.9 seconds as 600.
    /// </summary>
    public void UpdateRules(Rules gameRules)
    {
        UpdateSetupMessage(message =>
        {
            message.Periods = new Periods
            {
                CanGameGoToExtraTime = gameRules.CanGameGoToExtraTime,
                ExtraTimeHalfLengthInMinutes = (int)gameRules.ExtraTimeHalfLength.TotalMinutes,
                HalfLengthInMinutes = (int)gameRules.HalfLength.TotalMinutes,
                NumberOfRegularTimePeriods = gameRules.NumberOfHalves,
                HalfTimeBreakLengthInMinutes = (int)gameRules.HalfTimeBreakLength.TotalMinutes
            };
            message.UsePenaltyShootOuts = gameRules.CanUsePenaltyShootOuts;
            message.NumberOfPlayers = gameRules.NumberOfPlayersOnField;
            message.GoldenGoalsAllowed = gameRules.IsGoldenGoalEnabled;
            message.SinBinTimeInSeconds = (int)gameRules.SinBinTime.TotalSeconds;
            message.WarmupTimeInSeconds = (int)gameRules.WarmUpTime.TotalSeconds;
            message.CustomEfficiencyFormula = gameRules.EfficiencyFormula;
        });
    }

    /// <summary>
    /// On first use the message gets two regular periods of 45 minutes. The update is applied to
    /// the stored instance, which stays here for later changes, while the log receives the result
    /// of Copy().
    /// </summary>
    private void UpdateSetupMessage(Action<SetupMessage> update)
    {
        _setupMessage ??= new SetupMessage
        {
            Periods = new Periods
            {
                NumberOfRegularTimePeriods = 2,
                HalfLengthInMinutes = 45
            }
        };

        update(_setupMessage);
        AddSequenceMessage(_setupMessage.Copy());
    }

    /// <summary>
    /// Teams[0] and Teams[1] exist because UpdateTeamsMessage creates the message with two teams,
    /// numbered 1 and 2.
    /// </summary>
    public void UpdateTeamDetails(Team team1, Team team2)
    {
        UpdateTeamsMessage(m =>
        {
            m.Teams[0].UpdateDetailsAndOfficials(team1);
            m.Teams[1].UpdateDetailsAndOfficials(team2);
        });
    }

    public void UpdateTeamFormations(Formation teamOneFormation, Formation teamTwoFormation)
    {
        UpdateTeamsMessage(m =>
        {
            m.Teams[0].UpdateFormation(teamOneFormation);
            m.Teams[1].UpdateFormation(teamTwoFormation);
        });
    }

    public void UpdateTeamPlayers(Player[] teamOnePlayers, Player[] teamTwoPlayers, DateTime utcEventTime)
    {
        // This check has to run before the players are replaced, because it compares the starting
        // goalkeepers in the current player lists with the starters held by the calculator.
        bool needUpdateGoalKeepersChanges = CheckIfUpdateGoalKeepersChanges();

        UpdateTeamsMessage(m =>
        {
            m.Teams[0].Players = teamOnePlayers;
            m.Teams[1].Players = teamTwoPlayers;
        });

        if (needUpdateGoalKeepersChanges)
        {
            // The goalkeeper changes are recorded as confirmed, and the goalkeeper statistics are
            // then recalculated with null as the first argument.
            UpdateGoalKeeperChanges(utcEventTime, isConfirmed: true);
            RecalculateGoalKeeperStatistics(null, utcEventTime);
        }
    }

    /// <summary>
    /// Returns false while either team still has no player list. Otherwise it takes the first
    /// starter marked GoalKeeper in each team and reports a change if either differs from the
    /// calculator's starting goalkeeper for that team.
    /// </summary>
    private bool CheckIfUpdateGoalKeepersChanges()
    {
        if (_teamMessage?.Teams?[0].Players == null || _teamMessage?.Teams?[1].Players == null)
        {
            return false;
        }

        var starters = _playersOnPitchCalculator.GetStarters(FixtureId);
        var teamOneGoalKeeper = _teamMessage.Teams[0].Players.Where(p => p.IsStarter && p.PlayingPosition == PlayingPosition.GoalKeeper)
            .Select(p => p.Pno).FirstOrDefault();
        var teamTwoGoalKeeper = _teamMessage.Teams[1].Players.Where(p => p.IsStarter && p.PlayingPosition == PlayingPosition.GoalKeeper)
            .Select(p => p.Pno).FirstOrDefault();
        return teamOneGoalKeeper != starters.TeamOneGoalkeeper || teamTwoGoalKeeper != starters.TeamTwoGoalkeeper;
    }

    private void UpdateTeamsMessage(Action<TeamsMessage> update)
    {
        // The first call builds both team slots, numbered 1 and 2, so the updates can index
        // Teams[0] and Teams[1] without checks.
        _teamMessage ??= new TeamsMessage { Teams = new List<Team> { new() { TeamNumber = 1 }, new Team { TeamNumber = 2 } } };

        // Once the setup is complete, the message already added to the log is swapped for a copy
        // before it is changed, so the logged instance is not altered. Before that point nothing
        // has been logged, so changing the message in place is harmless.
        if (IsTeamsSetupCompleted())
        {
            // Team message should be copied once to avoid call copy method 3 times when setup for both teams. 
            _teamMessage = _teamMessage.Copy();
        }

        update(_teamMessage);

        if (IsTeamsSetupCompleted())
        {
            // The live instance itself is logged here, not a copy. That is why the next update
            // swaps it for a copy first.
            AddSequenceMessage(_teamMessage);
        }
    }

    public void UpdateStatisticians(Statistician[] statisticians)
    {
        UpdateOfficialsMessage(message =>
        {
            message.Statisticians = statisticians;
        });
    }

    public void UpdateOfficials(DataContracts.OfficialsMessage officials)
    {
        UpdateOfficialsMessage(message =>
        {
            message.MatchOfficials = officials.MatchOfficials;
        });
    }

    /// <summary>
    /// Follows the same create, update and copy sequence as UpdateSetupMessage, starting from an
    /// empty officials message.
    /// </summary>
    private void UpdateOfficialsMessage(Action<DataContracts.OfficialsMessage> update)
    {
        _officialsMessage ??= new OfficialsMessage();
        update(_officialsMessage);
        AddSequenceMessage(_officialsMessage.Copy());
    }

    /// <summary>
    /// Sets the state to SetupCompleted and logs a Ready status action at the game start time.
    /// </summary>
    public void StartPregame(DateTime utcEventTime)
    {
        State = GameStateDto.SetupCompleted;

        var actionMessage = Extensions.CreateMessage(ActionType.Status, GameTime.GameStart, utcEventTime);
        actionMessage.SubType = ActionSubtype.Ready;

        LogCreatedMessage(actionMessage);
    }
    /// <summary>
    /// Needs an earlier team update, because _teamMessage is used here without a null check. Unlike
    /// UpdateTeamsMessage, it logs a copy without checking that the setup is complete.
    /// </summary>
    public void UpdateStartingLineups(int[] teamOnePlayers, int[] teamTwoPlayers)
    {
        Extensions.UpdateStarters(_teamMessage.Teams[0], teamOnePlayers);
        Extensions.UpdateStarters(_teamMessage.Teams[1], teamTwoPlayers);
        AddSequenceMessage(_teamMessage.Copy());
    }

    public void UpdatePlayersAreOnPitch(GameTime? gameTime, DateTime utcEventTime)
    {
        // A missing game time falls back to GameStart, so status messages sent before kick-off
        // still carry a game time.
        GameTime effectiveGameTime = gameTime ?? GameTime.GameStart;
        LogCreatedMessage(Extensions.CreateMessage(ActionType.Status, ActionSubtype.OnCourt, effectiveGameTime, utcEventTime));
    }

    public void UpdatePreparedForKickOff(bool isPrepared, GameTime? gameTime, DateTime utcEventTime)
    {
        GameTime effectiveGameTime = gameTime ?? GameTime.GameStart;
        ActionSubtype preparedForKickOffSubType = isPrepared ? ActionSubtype.PreparedForKickOff : ActionSubtype.UnPreparedForKickOff;
        LogCreatedMessage(Extensions.CreateMessage(ActionType.Status, preparedForKickOffSubType, effectiveGameTime, utcEventTime));
    }

    /// <summary>
    /// Only stores the flag; nothing is logged or published here.
    /// </summary>
    public void TradingSupportChanged(bool enabled)
    {
        _isTradingEnabled = enabled;
    }

    /// <summary>
    /// Keeps one kick-off-team message per phase, keyed by phase. The first call creates it, and
    /// later calls for the same phase only edit its team number.
    /// </summary>
    public void RegisterOrUpdateKickOffTeam(DateTime utcEventTime, GameTime gameTime, TeamId kickOffTeam)
    {
        DomainToDwhMappingKey mappingKey = DomainToDwhMappingKey.CreateKickOffTeamKey(gameTime.Phase);
        ActionMessage? kickOffTeamActionMessage = GetActionMessage(mappingKey);

        if (kickOffTeamActionMessage == null)
        {
            kickOffTeamActionMessage = Extensions.CreateMessage(ActionType.KickOffTeam, gameTime, utcEventTime, kickOffTeam);
            // Only the first phase (StartGame) and the first extra-time phase (ExtraTime) get a
            // qualifier. For example, the second half gets none.
            ActionQualifierName? kickOffQualifierName = GetKickOffQualifierByPhase(gameTime.Phase);
            if (kickOffQualifierName != null)
            {
                kickOffTeamActionMessage.AddQualifier((ActionQualifierName)kickOffQualifierName);
            }

            LogCreatedMessage(kickOffTeamActionMessage, mappingKey);
        }
        else
        {
            UpdateTeamIfDifferent(kickOffTeamActionMessage, utcEventTime, kickOffTeam);
        }
    }

    private static ActionQualifierName? GetKickOffQualifierByPhase(PlayingPhase phase)
    {
        if (phase == PlayingPhase.First)
        {
            return ActionQualifierName.StartGame;
        }
        
        if (phase == PlayingPhase.FirstExtraTime)
        {
            return ActionQualifierName.ExtraTime;
        }

        return null;
    }

    public void UpdateChangedPhaseStartTeams(DateTime editTimeUtc)
    {
        // Only periods that have kicked off are resynchronised; for each one, the kick-off-team
        // message and the phase-start message are brought in line with the period's current
        // kick-off team.
        IEnumerable<Period> kickedOffPeriods = _phaseAggregator.GetPeriods(FixtureId).Where(p => p.IsKickedOff);
        foreach (Period period in kickedOffPeriods)
        {
            UpdateOrCreatePeriodKickOffMessagesIfChanged(period, editTimeUtc);
        }
    }

    private void UpdateOrCreatePeriodKickOffMessagesIfChanged(Period period, DateTime editTimeUtc)
    {
        // The GameTime is rebuilt from the period's number, translated type and start time, so
        // that its phase gives the same kick-off-team key that RegisterOrUpdateKickOffTeam used.
        var gameTime = new GameTime(new PlayingPhase(period.Id.Number, EventTranslator.Translate(period.Id.Type)),
            period.StartTime);

        ActionMessage? kickOffTeamActionMessage = GetActionMessage(DomainToDwhMappingKey.CreateKickOffTeamKey(gameTime.Phase));
        if (kickOffTeamActionMessage != null)
        {
            UpdateTeamIfDifferent(kickOffTeamActionMessage, editTimeUtc, period.KickOffTeam);
        }

        // can be null in case first half in non extra time phase kicked off
        var phaseStartActionMessage = period.PhaseStartActionId != null ? GetActionMessage(DomainToDwhMappingKey.CreateKickOffKey(period.PhaseStartActionId.Value)) : null;
        if (phaseStartActionMessage != null)
        {
            UpdateTeamIfDifferent(phaseStartActionMessage, editTimeUtc, period.KickOffTeam);
        }
    }

    private void UpdateTeamIfDifferent(ActionMessage message, DateTime editTimeUtc, TeamId kickOffTeam)
    {
        // The translated team number may be null. An edit is logged only when it differs from the
        // message's number, so repeated calls with the same team log nothing.
        int? teamNumber = EventTranslator.Translate(kickOffTeam);
        if (message.TeamNumber != teamNumber)
        {
            message.TeamNumber = teamNumber;
            LogEditedMessage(message, editTimeUtc);
        }
    }

    public void UpdatePitchCondition(DateTime utcEventTime, PitchCondition pitchCondition)
    {
        // Pitch and weather messages are always stamped with GameStart as their game time,
        // whatever the event time is.
        ActionMessage pitchConditionMessage = Extensions.CreateMessage(ActionType.EnvironmentCondition, ActionSubtype.Pitch,
            GameTime.GameStart, utcEventTime);
        
        // None gives a pitch message with no qualifier, not a translated value.
        if(pitchCondition != PitchCondition.None)
        {
            pitchConditionMessage.AddQualifier(EventTranslator.Translate(pitchCondition));
        }
        
        LogCreatedMessage(pitchConditionMessage);
    }

    public void UpdateWeatherCondition(DateTime utcEventTime, WeatherCondition weatherCondition)
    {
        ActionMessage weatherConditionMessage = Extensions.CreateMessage(ActionType.EnvironmentCondition, ActionSubtype.Weather, 
            GameTime.GameStart, utcEventTime);
        
        // None gives a weather message with no qualifier.
        if (weatherCondition != WeatherCondition.None)
        {
            weatherConditionMessage.AddQualifier(EventTranslator.Translate(weatherCondition));
        }
        
        LogCreatedMessage(weatherConditionMessage);
    }
    
    /// <summary>
    /// Logs a Pending period status and reserves a placeholder under the domain action id.
    /// DeletePhaseSetup reverses this with a Confirmed status and removes the placeholder.
    /// </summary>
    public void SetupPhase(DateTime utcEventTime, int domainActionId, GameTime gameTime)
    {
        LogCreatedMessage(Extensions.CreateMessage(ActionType.PeriodStatus, ActionSubtype.Pending, gameTime, utcEventTime));
        AddEmptyAction(domainActionId);
    }

    public void DeletePhaseSetup(DateTime utcEventTime, int domainActionId)
    {
        // The current period is treated as the last phase. EndedTime must be set, otherwise .Value
        // throws InvalidOperationException.
        Period lastPhase = _phaseAggregator.GetCurrentPeriod(FixtureId);
        
        // The end game time is kept in a field and is also used as the game time of the Confirmed
        // message.
        _lastPhaseEndGameTime = new GameTime(lastPhase.Id.Number, EventTranslator.Translate(lastPhase.Id.Type), lastPhase.EndedTime!.Value);

        LogCreatedMessage(Extensions.CreateMessage(
            ActionType.PeriodStatus, ActionSubtype.Confirmed, _lastPhaseEndGameTime, utcEventTime));

        RemoveEmptyAction(domainActionId);
    }
}
