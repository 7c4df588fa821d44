/*
 * Builds a BoxScoreValue for each fixture from game-setup events, and on request turns it into a
 * BoxScore using power-play opportunities, goal types and the last game action taken from three
 * other aggregators. After team players change, and after a rebootstrap, it recomputes the common
 * face-off players and out-of-play players. It raises an event only when a list is new or differs
 * from the one before the recomputation. Team-player events handled during a rebootstrap skip the
 * recomputation, and AfterRebootstrap does it once at the end.
 */
namespace QuadeTra.LiveStats.IceHockey.SharedAggregators.BoxScore
{
  using System;
  using System.Linq;

  using QuadeTra.LiveStats.Aggregation.V2;
  using QuadeTra.LiveStats.IceHockey.Domain.Events.GameControls.Periods;
  using QuadeTra.LiveStats.IceHockey.Domain.Events.GameSetups;
  using QuadeTra.LiveStats.IceHockey.Domain.Shared.Enums;
  using QuadeTra.LiveStats.IceHockey.SharedAggregators.ActionLogs;
  using QuadeTra.LiveStats.IceHockey.SharedAggregators.GoaliesOnIce;
  using QuadeTra.LiveStats.IceHockey.SharedAggregators.GoalTypes;
  using QuadeTra.LiveStats.IceHockey.SharedAggregators.PowerPlay;

  public partial class BoxScoreAggregator : ReadModelAggregatorBase<BoxScoreValue>
  {
    /// <summary>
    /// Supplies the last game action and the last action before a given time, and reports action
    /// additions, updates and deletions through the events subscribed in the constructor.
    /// </summary>
    private readonly ActionLogAggregator actionLogAggregator;

    private readonly PowerPlayAggregator powerPlayAggregator;

    private readonly GoalTypesAggregator goalTypesAggregator;

    public BoxScoreAggregator(
      IEventStreamSubscriber eventStreamSubscriber,
      ActionLogAggregator actionLogAggregator,
      PowerPlayAggregator powerPlayAggregator,
      GoalTypesAggregator goalTypesAggregator)
      : base(eventStreamSubscriber)
    {
      this.actionLogAggregator = actionLogAggregator;
      this.powerPlayAggregator = powerPlayAggregator;
      this.goalTypesAggregator = goalTypesAggregator;
      // Each registration routes that event type to the HandleEvent overload taking the same type.
      this.Dispatcher.Register<PeriodSetUpEventBase>(this, HandleEvent);
      this.Dispatcher.Register<RulesetUpdatedEvent>(this, HandleEvent);
      this.Dispatcher.Register<GameDetailsUpdatedEvent>(this, HandleEvent);
      this.Dispatcher.Register<TeamDetailsUpdatedEvent>(this, HandleEvent);
      this.Dispatcher.Register<TeamPlayersUpdatedEvent>(this, HandleEvent);
      this.Dispatcher.Register<ParticipatingPlayersUpdatedEvent>(this, HandleEvent);
      this.Dispatcher.Register<ThreeStarsUpdatedEvent>(this, HandleEvent);

      this.actionLogAggregator.ActionAddedAfter += this.ActionLogAggregatorOnActionAddedAfter;
      this.actionLogAggregator.ActionUpdated += this.ActionLogAggregatorOnActionUpdated;
      this.actionLogAggregator.ActionDeleted += this.ActionLogAggregatorOnActionDeleted;
    }

    /// <summary>
    /// Raised after a recomputation when there was no earlier list or either team's list differs in
    /// content or order.
    /// </summary>
    public event EventHandler<CommonFaceOffPlayersUpdatedEventArgs> CommonFaceOffPlayersUpdated;

    public event EventHandler<OutOfPlayPlayersUpdatedEventArgs> OutOfPlayPlayersUpdated;

    /// <summary>
    /// Uses the last game action overall, so the box score covers the whole game so far.
    /// </summary>
    public BoxScore GetBoxScore(string fixtureId)
    {
      var aggregatedValue = this.GetOrCreateAggregatedValue(fixtureId);
      var lastAction = this.actionLogAggregator.GetLastGameAction(fixtureId);

      return aggregatedValue.GetBoxScore(
        this.powerPlayAggregator.GetPowerPlayOpportunities(fixtureId),
        this.goalTypesAggregator.GetGoalTypesForAllGoals(fixtureId),
        lastAction);
    }

    /// <summary>
    /// When a filter is given and the last action overall is not the last action before the
    /// filter's end, the filter's clock and period cap the box score. For example, with the filter
    /// ending in period 2 at 10:00 and the last action in period 3, the ids differ, so 10:00 and
    /// period 2 are passed. Otherwise the last action's own clock and period are passed, or null
    /// when the game has no actions.
    /// </summary>
    public BoxScore GetBoxScore(string fixtureId, ActionFilter actionFilter, GoaliesOnIce goaliesOnIce)
    {
      var aggregatedValue = this.GetOrCreateAggregatedValue(fixtureId);
      var lastAction = this.actionLogAggregator.GetLastGameAction(fixtureId);
      var lastGameActionBeforeTime = actionFilter != null
        ? this.actionLogAggregator.GetLastGameActionBeforeTime(
          fixtureId,
          actionFilter.EndingPeriodSequenceNumber,
          actionFilter.EndingGameClock)
        : null;

      return aggregatedValue.GetBoxScore(
        this.powerPlayAggregator.GetPowerPlayOpportunities(fixtureId),
        this.goalTypesAggregator.GetGoalTypesForAllGoals(fixtureId),
        actionFilter,
        goaliesOnIce,
        actionFilter != null && lastAction?.Id != lastGameActionBeforeTime?.Id ? actionFilter.EndingGameClock : lastAction?.GameClock,
        actionFilter != null && lastAction?.Id != lastGameActionBeforeTime?.Id ? actionFilter.EndingPeriodSequenceNumber : lastAction?.PeriodSequenceNumber);
    }

    /// <summary>
    /// The passed aggregatedValue is not used; the value is looked up again by fixture id.
    /// </summary>
    protected override void AfterRebootstrap(string fixtureId, BoxScoreValue aggregatedValue)
    {
      // Because aggregate values is only refresh when there are events coming, the refresh should do after re-bootstrap.
      var newValue = this.GetOrCreateAggregatedValue(fixtureId);
      // Guid.Empty is passed as the correlation id because no single event caused this refresh.
      this.RefreshCommonFaceOffPlayers(fixtureId, Guid.Empty, newValue);
      this.RefreshOutOffPlayPlayers(fixtureId, Guid.Empty, newValue);
    }

    /// <summary>
    /// Each fixture starts from a value holding only its fixture id; handlers fill it as events
    /// arrive.
    /// </summary>
    protected override BoxScoreValue CreateAggregatedValue(string fixtureId)
    {
      return new BoxScoreValue(fixtureId);
    }

    private void HandleEvent(ThreeStarsUpdatedEvent @event)
    {
      this.GetOrCreateAggregatedValue(@event.FixtureId).UpdateThreeStars(@event.PlayerIds);
    }

    private void HandleEvent(PeriodSetUpEventBase @event)
    {
      this.GetOrCreateAggregatedValue(@event.FixtureId)
        .PeriodSetUp(@event.AggregateId, @event.PeriodSequenceNumber, @event.PeriodNumber, @event.PeriodType);
    }

    private void HandleEvent(RulesetUpdatedEvent @event)
    {
      this.GetOrCreateAggregatedValue(@event.FixtureId).UpdateRuleset(@event.Ruleset);
    }

    private void HandleEvent(GameDetailsUpdatedEvent @event)
    {
      this.GetOrCreateAggregatedValue(@event.FixtureId).UpdateGameDetails(@event.GameDetails);
    }

    /// <summary>
    /// The event carries details for both teams, and each is applied in its own call.
    /// </summary>
    private void HandleEvent(TeamDetailsUpdatedEvent @event)
    {
      var value = this.GetOrCreateAggregatedValue(@event.FixtureId);
      value.UpdateTeamDetails(@event.TeamOneDetails);
      value.UpdateTeamDetails(@event.TeamTwoDetails);
    }

    /// <summary>
    /// Both teams' players are stored before the refresh, so the recomputation sees the new rosters
    /// of both teams.
    /// </summary>
    private void HandleEvent(TeamPlayersUpdatedEvent @event)
    {
      var value = this.GetOrCreateAggregatedValue(@event.FixtureId);
      value.UpdateTeamPlayers(TeamId.TeamOne, @event.TeamOnePlayers);
      value.UpdateTeamPlayers(TeamId.TeamTwo, @event.TeamTwoPlayers);

      // Skipped while rebootstrapping, so replayed events raise no intermediate notifications;
      // AfterRebootstrap refreshes once instead.
      if (!value.IsRebootstrapping)
      {
        this.RefreshCommonFaceOffPlayers(@event.FixtureId, @event.Metadata.CorrelationId, value);
      }
    }

    /// <summary>
    /// Stores the ids only. Unlike the team-players handler, it triggers no refresh or
    /// notification.
    /// </summary>
    private void HandleEvent(ParticipatingPlayersUpdatedEvent @event)
    {
      var value = this.GetOrCreateAggregatedValue(@event.FixtureId);
      value.UpdateParticipatingPlayers(@event.TeamOneParticipatingPlayerIds, @event.TeamTwoParticipatingPlayerIds);
    }

    private void RefreshCommonFaceOffPlayers(
      string fixtureId,
      Guid correlationId,
      BoxScoreValue value)
    {
      // The list is read before and after the refresh so the two can be compared.
      var before = value.CommonFaceOffPlayers;
      value.RefreshCommonFaceOffPlayers(this.powerPlayAggregator.GetPowerPlayOpportunities(fixtureId));
      var after = value.CommonFaceOffPlayers;

      // A null before means this is the first computation, so the event is always raised.
      // SequenceEqual is order-sensitive, so [A, B] becoming [B, A] also raises it.
      if (before is null || !before[TeamId.TeamOne].SequenceEqual(after[TeamId.TeamOne])
                         || !before[TeamId.TeamTwo].SequenceEqual(after[TeamId.TeamTwo]))
      {
        this.RaiseCommonFaceOffPlayersUpdated(
          fixtureId,
          correlationId,
          after[TeamId.TeamOne],
          after[TeamId.TeamTwo]);
      }
    }

    /// <summary>
    /// Follows the same before/after pattern as RefreshCommonFaceOffPlayers, but the recomputation
    /// takes no power-play input.
    /// </summary>
    private void RefreshOutOffPlayPlayers(string fixtureId, Guid correlationId, BoxScoreValue value)
    {
      var before = value.OutOfPlayPlayers;
      value.RefreshOutOfPlayPlayers();
      var after = value.OutOfPlayPlayers;

      if (before is null || !before[TeamId.TeamOne].SequenceEqual(after[TeamId.TeamOne])
                         || !before[TeamId.TeamTwo].SequenceEqual(after[TeamId.TeamTwo]))
      {
        this.RaiseOutOfPlayPlayersUpdated(
          fixtureId,
          correlationId,
          after[TeamId.TeamOne],
          after[TeamId.TeamTwo]);
      }
    }

    /// <summary>
    /// The null-conditional Invoke does nothing when no handler is subscribed.
    /// </summary>
    private void RaiseCommonFaceOffPlayersUpdated(
      string fixtureId,
      Guid correlationId,
      Guid[] teamOneCommonFaceOffPlayerIds,
      Guid[] teamTwoCommonFaceOffPlayerIds)
      => this.CommonFaceOffPlayersUpdated?.Invoke(
        this,
        new CommonFaceOffPlayersUpdatedEventArgs(
          fixtureId,
          correlationId,
          teamOneCommonFaceOffPlayerIds,
          teamTwoCommonFaceOffPlayerIds));

    private void RaiseOutOfPlayPlayersUpdated(
      string fixtureId,
      Guid correlationId,
      Guid[] teamOneOutOfPlayPlayerIds,
      Guid[] teamTwoOutOffPlayPlayerIds)
      => this.OutOfPlayPlayersUpdated?.Invoke(
        this,
        new OutOfPlayPlayersUpdatedEventArgs(
          fixtureId,
          correlationId,
          teamOneOutOfPlayPlayerIds,
          teamTwoOutOffPlayPlayerIds));
  }
}
