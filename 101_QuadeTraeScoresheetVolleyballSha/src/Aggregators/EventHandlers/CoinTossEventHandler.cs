/*
 * Projects coin-toss domain events onto CoinTossAction entries in a fixture's shared action log.
 * The three "added" events build a new action and hand it to the aggregator's AddGameAction. Every
 * other event looks up the fixture's log value by FixtureId and mutates, through UpdateGameAction,
 * the action that an add event stored under the same AggregateId. It then raises a
 * game-action-updated notification that carries the log's rebootstrapping flag. RegisterEvents has
 * to run before events are dispatched, otherwise none of these handlers is reached.
 */
using QuadeTra.eScoresheet.Volleyball.Domain.Events.GameActions.CoinToss;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameActions.CoinToss;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Actions;

namespace QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Aggregators.EventHandlers;

public class CoinTossEventHandler : IEventHandler
{
    private readonly SharedActionAggregator _aggregator;

    public CoinTossEventHandler(SharedActionAggregator aggregator)
    {
        _aggregator = aggregator;
    }

    public void RegisterEvents()
    {
        var dispatcher = _aggregator.EventDispatcher;

        // Each Register call binds the HandleEvent overload whose parameter matches the generic
        // event type, so an event type left out of this list never reaches this handler.
        dispatcher.Register<CoinTossAddedEvent>(this, HandleEvent);
        dispatcher.Register<MidGameCoinTossAddedEvent>(this, HandleEvent);
        dispatcher.Register<FullMidGameCoinTossAddedEvent>(this, HandleEvent);
        dispatcher.Register<CoinTossTeamChoiceSetEvent>(this, HandleEvent);
        dispatcher.Register<CoinTossWinnerSetEvent>(this, HandleEvent);
        dispatcher.Register<CoinTossCaptainSetEvent>(this, HandleEvent);
        dispatcher.Register<CoinTossCaptainUnsetEvent>(this, HandleEvent);
        dispatcher.Register<CoinTossEditedEvent>(this, HandleEvent);
    }

    private void HandleEvent(CoinTossAddedEvent @event)
    {
        // A plain toss records only the two captains; the winner and both choices stay at their
        // defaults until the set events arrive.
        var gameAction = new CoinTossAction(@event.AggregateId, @event.UtcEventTime, @event.GamesetNumber, @event.Type)
        {
            TeamOneCaptainId = @event.TeamOneCaptainId,
            TeamTwoCaptainId = @event.TeamTwoCaptainId
        };

        _aggregator.AddGameAction(@event, gameAction);
    }

    private void HandleEvent(MidGameCoinTossAddedEvent @event)
    {
        // Unlike the plain toss, a mid-game toss already knows its winner when it is created.
        var gameAction = new CoinTossAction(@event.AggregateId, @event.UtcEventTime, @event.GamesetNumber, @event.Type)
        {
            TeamOneCaptainId = @event.TeamOneCaptainId,
            TeamTwoCaptainId = @event.TeamTwoCaptainId,
            WinnerTeamId = @event.WinnerTeamId
        };

        _aggregator.AddGameAction(@event, gameAction);
    }

    private void HandleEvent(FullMidGameCoinTossAddedEvent @event)
    {
        // The full mid-game toss takes the winner and both choices from the embedded CoinToss and
        // is confirmed at once; captains are not copied here.
        var gameAction = new CoinTossAction(@event.AggregateId, @event.UtcEventTime, @event.GamesetNumber, @event.Type)
        {
            WinnerTeamId = @event.CoinToss.WinnerTeamId,
            TeamOneChoice = @event.CoinToss.TeamOneChoice,
            TeamTwoChoice = @event.CoinToss.TeamTwoChoice,
            IsConfirmed = true
        };

        _aggregator.AddGameAction(@event, gameAction);
    }

    private void HandleEvent(CoinTossWinnerSetEvent @event)
    {
        var sharedActionValue = _aggregator.GetOrCreateActionLogValue(@event.FixtureId);
        var gameAction = sharedActionValue.ActionLog.UpdateGameAction<CoinTossAction>(@event.AggregateId, x =>
        {
            x.WinnerTeamId = @event.WinnerTeamId;
            // Changing the winner wipes both team choices, so no choice recorded under an earlier
            // winner survives.
            x.SetTeamChoices(null, null);
        });

        _aggregator.GameActionsEvents.RaiseGameActionUpdated(@event, sharedActionValue.IsRebootstrapping, gameAction);
    }

    private void HandleEvent(CoinTossTeamChoiceSetEvent @event)
    {
        var sharedActionValue = _aggregator.GetOrCreateActionLogValue(@event.FixtureId);
        var coinTossOption = sharedActionValue.GetGameAction<CoinTossAction>(@event.AggregateId);
        // This reads the stored winner before the update, because it decides whether the other
        // team's existing choice is kept.
        var isWinner = @event.TeamId == coinTossOption.WinnerTeamId;

        CoinTossOption? teamOneChoice;
        CoinTossOption? teamTwoChoice;

        // Example: TeamOne is the winner and chooses, so TeamTwo's stored choice is reset to null;
        // if TeamTwo, the non-winner, chooses instead, TeamOne's stored choice is carried over
        // unchanged.
        if (@event.TeamId == TeamId.TeamOne)
        {
            var teamTwoChoice_ = isWinner ? null : coinTossOption.TeamTwoChoice;
            teamOneChoice = @event.TeamChoice;
            teamTwoChoice = teamTwoChoice_;
        }
        else
        {
            var teamOneChoice_ = isWinner ? null : coinTossOption.TeamOneChoice;
            teamTwoChoice = @event.TeamChoice;
            teamOneChoice = teamOneChoice_;
        }

        var gameAction = sharedActionValue.ActionLog.UpdateGameAction<CoinTossAction>(@event.AggregateId, x =>
        {
            // Both choices are written together, so the side that did not choose still receives
            // the value worked out above.
            x.SetTeamChoices(teamOneChoice, teamTwoChoice);
        });

        _aggregator.GameActionsEvents.RaiseGameActionUpdated(@event, sharedActionValue.IsRebootstrapping, gameAction);
    }

    private void HandleEvent(CoinTossCaptainSetEvent @event)
    {
        var sharedActionValue = _aggregator.GetOrCreateActionLogValue(@event.FixtureId);
        var gameAction = sharedActionValue.ActionLog.UpdateGameAction<CoinTossAction>(@event.AggregateId, x =>
        {
            // Any TeamId other than TeamOne is treated as team two.
            if (@event.TeamId == TeamId.TeamOne)
            {
                x.TeamOneCaptainId = @event.PlayerId;
            }
            else
            {
                x.TeamTwoCaptainId = @event.PlayerId;
            }
        });

        _aggregator.GameActionsEvents.RaiseGameActionUpdated(@event, sharedActionValue.IsRebootstrapping, gameAction);
    }

    private void HandleEvent(CoinTossCaptainUnsetEvent @event)
    {
        var sharedActionValue = _aggregator.GetOrCreateActionLogValue(@event.FixtureId);
        var gameAction = sharedActionValue.ActionLog.UpdateGameAction<CoinTossAction>(@event.AggregateId, x =>
        {
            if (@event.TeamId == TeamId.TeamOne)
            {
                x.TeamOneCaptainId = null;
            }
            else
            {
                x.TeamTwoCaptainId = null;
            }
        });

        _aggregator.GameActionsEvents.RaiseGameActionUpdated(@event, sharedActionValue.IsRebootstrapping, gameAction);
    }

    private void HandleEvent(CoinTossEditedEvent @event)
    {
        var sharedActionValue = _aggregator.GetOrCreateActionLogValue(@event.FixtureId);
        // An edit overwrites winner, choices, captains, signatures and flag wholesale, so any null
        // in the edited CoinToss clears the stored value.
        var gameAction = sharedActionValue.ActionLog.UpdateGameAction<CoinTossAction>(@event.AggregateId, x =>
        {
            x.WinnerTeamId = @event.CoinToss.WinnerTeamId;
            x.TeamOneChoice = @event.CoinToss.TeamOneChoice;
            x.TeamTwoChoice = @event.CoinToss.TeamTwoChoice;
            x.TeamOneCaptainId = @event.CoinToss.TeamOneCaptainId;
            x.TeamTwoCaptainId = @event.CoinToss.TeamTwoCaptainId;
            // Each signature goes through Copy() into a new list rather than the action holding
            // the event's own list.
            x.Signatures = @event.CoinToss.Signatures.Select(s => s.Copy()).ToList();
            x.IsUserFlagged = @event.IsUserFlagged;
        });

        _aggregator.GameActionsEvents.RaiseGameActionUpdated(@event, sharedActionValue.IsRebootstrapping, gameAction);
    }
}
