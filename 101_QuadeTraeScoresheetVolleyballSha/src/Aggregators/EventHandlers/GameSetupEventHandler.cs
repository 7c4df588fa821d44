/*
 * Turns game-setup and starting-lineup domain events into per-fixture state and .NET events for
 * the shared action aggregator. The constructor installs this instance as the aggregator's
 * GameSetupEvents, and RegisterEvents, called afterwards, subscribes one HandleEvent overload per
 * event type on the aggregator's dispatcher. Lineup events add or update a LineupAction in the
 * fixture's action log and notify through the aggregator's GameActionsEvents. Setup events
 * overwrite a field of the fixture's Setup, then raise the matching event, carrying the fixture's
 * IsRebootstrapping flag. Legacy event shapes go through the backwards resolver, while V2 shapes
 * are copied as they arrive.
 */
using System;
using QuadeTra.eScoresheet.Volleyball.Domain.Events;
using QuadeTra.eScoresheet.Volleyball.Domain.Events.GameActions.StartingLineups;
using QuadeTra.eScoresheet.Volleyball.Domain.Events.GameSetup;
using QuadeTra.eScoresheet.Volleyball.Domain.Events.Resolvers;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameSetup;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Actions;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Actions.Interfaces;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.EventArgs;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Services;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Value;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.DataContracts.Events;

namespace QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Aggregators.EventHandlers;

public class GameSetupEventHandler : IEventHandler, IGameSetupEvents
{
    public event EventHandler<SetupConfirmedEventArgs> SetupConfirmed;
    public event EventHandler<GameDetailsUpdatedEventArgs> GameDetailsUpdated;
    public event EventHandler<RulesetUpdatedEventArgs> RulesetUpdated;
    public event EventHandler<TeamDetailsUpdatedEventArgs> TeamDetailsUpdated;
    public event EventHandler<TeamPlayersUpdatedEventArgs> TeamPlayersUpdated;
    public event EventHandler<OfficialsUpdatedEventArgs> OfficialsUpdated;

    private readonly SharedActionAggregator _aggregator;
    private readonly MedicalAssistanceService _medicalAssistanceService;
    private readonly IEventBackwardsResolver _eventBackwardsResolver;

    public GameSetupEventHandler(
        SharedActionAggregator aggregator,
        MedicalAssistanceService medicalAssistanceService,
        IEventBackwardsResolver eventBackwardsResolver)
    {
        _aggregator = aggregator;
        _medicalAssistanceService = medicalAssistanceService;
        _eventBackwardsResolver = eventBackwardsResolver;

        // Makes this handler reachable through the aggregator, the same way this class itself
        // reaches game-action notifications through _aggregator.GameActionsEvents.
        _aggregator.GameSetupEvents = this;
    }

    public void RegisterEvents()
    {
        // The dispatcher is read when this runs, not in the constructor; each Register call binds
        // to the HandleEvent overload whose parameter type matches, and both the legacy and V2
        // forms of team, player and official events are subscribed.
        var dispatcher = _aggregator.EventDispatcher;
        dispatcher.Register<StartingLineupsAddedEvent>(this, HandleEvent);
        dispatcher.Register<StartingLineupsSetEvent>(this, HandleEvent);
        dispatcher.Register<StartingLineupsEditedEvent>(this, HandleEvent);
        dispatcher.Register<GameDetailsUpdatedEvent>(this, HandleEvent);
        dispatcher.Register<RulesetUpdatedEvent>(this, HandleEvent);
        dispatcher.Register<TeamDetailsUpdatedEvent>(this, HandleEvent);
        dispatcher.Register<TeamDetailsUpdatedEventV2>(this, HandleEvent);
        dispatcher.Register<TeamPlayersUpdatedEvent>(this, HandleEvent);
        dispatcher.Register<TeamPlayersUpdatedEventV2>(this, HandleEvent);
        dispatcher.Register<TeamCaptainsUpdatedEvent>(this, HandleEvent);
        dispatcher.Register<OfficialsUpdatedEvent>(this, HandleEvent);
        dispatcher.Register<OfficialsUpdatedEventV2>(this, HandleEvent);
        dispatcher.Register<SetupConfirmedEvent>(this, HandleEvent);
    }

    public void RaiseGameDetailsUpdated(VolleyballEvent @event, bool isRebootstrapping, GameDetails gameDetails)
    {
        // Every Raise method builds its arguments from the source event plus the rebootstrapping
        // flag, and the null-conditional invoke makes raising with no subscribers a no-op.
        var args = new GameDetailsUpdatedEventArgs(BaseEventArgs.FromVolleyballEvent(@event, isRebootstrapping), gameDetails);
        GameDetailsUpdated?.Invoke(this, args);
    }

    public void RaiseRulesetUpdated(VolleyballEvent @event, bool isRebootstrapping)
    {
        var args = new RulesetUpdatedEventArgs(BaseEventArgs.FromVolleyballEvent(@event, isRebootstrapping));
        RulesetUpdated?.Invoke(this, args);
    }

    /// <summary>
    /// Every caller in this class passes true for isDomainUpdate.
    /// </summary>
    public void RaiseTeamDetailsUpdated(VolleyballEvent @event, bool isRebootstrapping, TeamDetails teamOneDetails, TeamDetails teamTwoDetails, bool isDomainUpdate)
    {
        var args = new TeamDetailsUpdatedEventArgs(BaseEventArgs.FromVolleyballEvent(@event, isRebootstrapping), teamOneDetails, teamTwoDetails, isDomainUpdate);
        TeamDetailsUpdated?.Invoke(this, args);
    }

    public void RaiseTeamPlayersUpdated(
        VolleyballEvent @event,
        bool isRebootstrapping,
        Player[] teamOnePlayers,
        Player[] teamTwoPlayers,
        bool isDomainUpdate)
    {
        var args = new TeamPlayersUpdatedEventArgs(
            BaseEventArgs.FromVolleyballEvent(@event, isRebootstrapping),
            teamOnePlayers,
            teamTwoPlayers,
            isDomainUpdate);
        TeamPlayersUpdated?.Invoke(this, args);
    }

    public void RaiseOfficialsUpdated(VolleyballEvent @event, bool isRebootstrapping)
    {
        var args = new OfficialsUpdatedEventArgs(BaseEventArgs.FromVolleyballEvent(@event, isRebootstrapping));
        OfficialsUpdated?.Invoke(this, args);
    }

    public void RaiseSetupConfirmed(VolleyballEvent @event, bool isRebootstrapping)
    {
        var args = new SetupConfirmedEventArgs(BaseEventArgs.FromVolleyballEvent(@event, isRebootstrapping));
        SetupConfirmed?.Invoke(this, args);
    }

    private void HandleEvent(StartingLineupsAddedEvent @event)
    {
        // The new action is keyed by the event's AggregateId; later Set and Edited lineup events
        // find it again by that same id.
        var action = new LineupAction(@event.AggregateId, @event.UtcEventTime, @event.GamesetNumber);

        // A missing lineup still adds the action, leaving its lineups as the LineupAction
        // defaults.
        if (@event.StartingLineup != null)
        {
            action.TeamOneLineup = @event.StartingLineup.TeamOneLineup;
            action.TeamTwoLineup = @event.StartingLineup.TeamTwoLineup;
        }

        _aggregator.AddGameAction(@event, action);
    }

    private void HandleEvent(StartingLineupsSetEvent @event)
    {
        var value = _aggregator.GetOrCreateActionLogValue(@event.FixtureId);
        // UpdateGameAction applies the lambda to the existing LineupAction with this AggregateId;
        // unlike the Added handler, StartingLineup is read without a null check, so this event
        // must carry one.
        var startingLineups = value.ActionLog.UpdateGameAction<LineupAction>(@event.AggregateId, x =>
        {
            x.TeamOneLineup = @event.StartingLineup.TeamOneLineup;
            x.TeamTwoLineup = @event.StartingLineup.TeamTwoLineup;
        });

        // Runs after the lineups are stored, so the recovered-player check walks the newly set
        // players.
        HandleRecoveredPlayers(@event, startingLineups);
        _aggregator.GameActionsEvents.RaiseGameActionUpdated(@event, value.IsRebootstrapping, startingLineups);
    }

    /// <summary>
    /// Passes every player in both lineups, team one first, to the medical assistance service as a
    /// TeamPlayer tagged with its side, then announces the lineup action as updated.
    /// </summary>
    private void HandleRecoveredPlayers(StartingLineupsSetEvent @event, LineupAction action)
    {
        foreach (var player in action.TeamOneLineup)
        {
            _medicalAssistanceService.UpdateRecoveredPlayer(@event, action, new TeamPlayer(TeamId.TeamOne, player.PlayerId));
        }

        foreach (var player in action.TeamTwoLineup)
        {
            _medicalAssistanceService.UpdateRecoveredPlayer(@event, action, new TeamPlayer(TeamId.TeamTwo, player.PlayerId));
        }

        // The fixture value is fetched again here only to read its IsRebootstrapping flag.
        var value = _aggregator.GetOrCreateActionLogValue(@event.FixtureId);
        _aggregator.GameActionsEvents.RaiseGameActionUpdated(@event, value.IsRebootstrapping, action);
    }

    private void HandleEvent(StartingLineupsEditedEvent @event)
    {
        var value = _aggregator.GetOrCreateActionLogValue(@event.FixtureId);
        // Besides replacing both lineups, an edit copies the user-flag state and always marks the
        // action confirmed; it does not run the recovered-player check.
        var action = value.ActionLog.UpdateGameAction<LineupAction>(@event.AggregateId, x =>
        {
            x.TeamOneLineup = @event.StartingLineup.TeamOneLineup;
            x.TeamTwoLineup = @event.StartingLineup.TeamTwoLineup;
            x.IsUserFlagged = @event.IsUserFlagged;
            x.IsConfirmed = true;
        });

        _aggregator.GameActionsEvents.RaiseGameActionUpdated(@event, value.IsRebootstrapping, action);
    }

    private void HandleEvent(GameDetailsUpdatedEvent @event)
    {
        var value = _aggregator.GetOrCreateActionLogValue(@event.FixtureId);
        // The whole GameDetails object is replaced, and the stored value is what subscribers
        // receive.
        value.Setup.GameDetails = @event.GameDetails;
        RaiseGameDetailsUpdated(@event, value.IsRebootstrapping, value.Setup.GameDetails);
    }

    private void HandleEvent(RulesetUpdatedEvent @event)
    {
        var value = _aggregator.GetOrCreateActionLogValue(@event.FixtureId);
        value.Setup.Ruleset = @event.Ruleset;
        // The ruleset is also assigned to GameRuleset.Ruleset, which takes no fixture id, so the
        // most recent RulesetUpdatedEvent handled decides what any reader of it sees.
        GameRuleset.Ruleset = @event.Ruleset;
        RaiseRulesetUpdated(@event, value.IsRebootstrapping);
    }

    private void HandleEvent(TeamDetailsUpdatedEvent @event)
    {
        var value = _aggregator.GetOrCreateActionLogValue(@event.FixtureId);
        // The legacy event is converted by the resolver into one TeamDetails per team before being
        // stored.
        value.Setup.TeamOneDetails = _eventBackwardsResolver.ResolveTeamOneDetails(@event);
        value.Setup.TeamTwoDetails = _eventBackwardsResolver.ResolveTeamTwoDetails(@event);
        RaiseTeamDetailsUpdated(@event, value.IsRebootstrapping, value.Setup.TeamOneDetails,
            value.Setup.TeamTwoDetails, true);
    }

    private void HandleEvent(TeamDetailsUpdatedEventV2 @event)
    {
        var value = _aggregator.GetOrCreateActionLogValue(@event.FixtureId);
        // The V2 event already carries TeamDetails, so they are stored as given.
        value.Setup.TeamOneDetails = @event.TeamOneDetails;
        value.Setup.TeamTwoDetails = @event.TeamTwoDetails;
        RaiseTeamDetailsUpdated(@event, value.IsRebootstrapping, value.Setup.TeamOneDetails,
             value.Setup.TeamTwoDetails, true);
    }

    private void HandleEvent(TeamPlayersUpdatedEvent @event)
    {
        var value = _aggregator.GetOrCreateActionLogValue(@event.FixtureId);
        // The legacy event is converted by the resolver into a player array per team.
        value.Setup.TeamOnePlayers = _eventBackwardsResolver.ResolveTeamOnePlayers(@event);
        value.Setup.TeamTwoPlayers = _eventBackwardsResolver.ResolveTeamTwoPlayers(@event);
        RaiseTeamPlayersUpdated(@event, value.IsRebootstrapping, value.Setup.TeamOnePlayers, value.Setup.TeamTwoPlayers, true);
    }

    private void HandleEvent(TeamPlayersUpdatedEventV2 @event)
    {
        var value = _aggregator.GetOrCreateActionLogValue(@event.FixtureId);
        value.Setup.TeamOnePlayers = @event.TeamOnePlayers;
        value.Setup.TeamTwoPlayers = @event.TeamTwoPlayers;
        RaiseTeamPlayersUpdated(@event, value.IsRebootstrapping, value.Setup.TeamOnePlayers,
            value.Setup.TeamTwoPlayers, true);
    }

    private void HandleEvent(TeamCaptainsUpdatedEvent @event)
    {
        var value = _aggregator.GetOrCreateActionLogValue(@event.FixtureId);
        // Every player's Captain flag is recomputed, so the previous captain is cleared: with ids
        // 3, 7 and 12 and captain id 7, only player 7 ends up true, and an id matching nobody
        // leaves the team without a captain. Only players already stored in Setup are touched.
        value.Setup.TeamOnePlayers.ForEach(x => x.Captain = x.Id == @event.TeamOneCaptainId);
        value.Setup.TeamTwoPlayers.ForEach(x => x.Captain = x.Id == @event.TeamTwoCaptainId);
        // Captain changes are announced as a players update, carrying both full player lists.
        RaiseTeamPlayersUpdated(@event, value.IsRebootstrapping, value.Setup.TeamOnePlayers, value.Setup.TeamTwoPlayers, true);
    }

    private void HandleEvent(OfficialsUpdatedEvent @event)
    {
        var value = _aggregator.GetOrCreateActionLogValue(@event.FixtureId);
        // The legacy event is converted by the resolver into the officials value stored on Setup.
        value.Setup.Officials = _eventBackwardsResolver.ResolveOfficials(@event);
        RaiseOfficialsUpdated(@event, value.IsRebootstrapping);
    }

    private void HandleEvent(OfficialsUpdatedEventV2 @event)
    {
        var value = _aggregator.GetOrCreateActionLogValue(@event.FixtureId);
        value.Setup.Officials = @event.Officials;
        RaiseOfficialsUpdated(@event, value.IsRebootstrapping);
    }

    private void HandleEvent(SetupConfirmedEvent @event)
    {
        var value = _aggregator.GetOrCreateActionLogValue(@event.FixtureId);
        // This is the only handler here that changes GameState, moving it to SetupCompleted.
        value.Setup.GameState = GameState.SetupCompleted;
        RaiseSetupConfirmed(@event, value.IsRebootstrapping);
    }
}
