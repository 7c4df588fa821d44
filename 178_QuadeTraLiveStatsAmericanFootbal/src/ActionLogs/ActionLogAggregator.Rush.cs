using QuadeTra.LiveStats.AmericanFootball.Domain.Events.Rush;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs.Actions;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared.Extension;
using QuadeTra.LiveStats.AmericanFootball.Domain.Events.FieldGoal;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared.Flags;
using QuadeTra.LiveStats.AmericanFootball.Domain.Events.Punt;
using QuadeTra.LiveStats.AmericanFootball.Domain.Events.PlayerActions;
using QuadeTra.LiveStats.AmericanFootball.Domain.Events.Events;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Outcome.Pass.Catch;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Outcome.Pass;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Outcome.Sack;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Outcome.Sack.In_Out_Marker;
using QuadeTra.LiveStats.AmericanFootball.Domain.Events.Penalties.DeadBall;
using QuadeTra.LiveStats.AmericanFootball.Domain.Events.Penalties.Shared;
using QuadeTra.LiveStats.AmericanFootball.Domain.Events.Penalties.BeforeSnap;
using QuadeTra.LiveStats.AmericanFootball.Domain.Events.Penalties.InFlight;
using QuadeTra.LiveStats.AmericanFootball.Domain.Events.Penalties.AfterGainOrLoss;
using QuadeTra.LiveStats.AmericanFootball.Domain.Events.Penalties.AfterCancellation;
using QuadeTra.LiveStats.AmericanFootball.Domain.Events.Penalties.Unsportsmanlike;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared.LeagueRulesets;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs.Application.Outcome;
using QuadeTra.LiveStats.AmericanFootball.Domain.Events.Conversion;
using QuadeTra.LiveStats.AmericanFootball.Domain.Events.PuntNoReturnSet;
using QuadeTra.LiveStats.AmericanFootball.Domain.Events.Punt.Decline;
using QuadeTra.LiveStats.AmericanFootball.Domain.Events.DefensiveExtraPoint.Decline;
using QuadeTra.LiveStats.AmericanFootball.Domain.Events.DefensiveTwoPointConversionReturn.Decline;
using QuadeTra.LiveStats.AmericanFootball.Domain.Events.DefensiveConversion.Decline;
using QuadeTra.LiveStats.AmericanFootball.Domain.Events.DefensiveConversionHalfDistance.Decline;
using QuadeTra.LiveStats.AmericanFootball.Domain.Events.Touchback;
using QuadeTra.LiveStats.AmericanFootball.Domain.Events.Muff;
using QuadeTra.LiveStats.AmericanFootball.Domain.Events.PuntReturnedIntoEndzone;
using QuadeTra.LiveStats.AmericanFootball.Domain.Events.Fumble.Fumble;
using QuadeTra.LiveStats.AmericanFootball.Domain.Events.Interception;
using QuadeTra.LiveStats.AmericanFootball.Domain.Events.DefensiveConversion;
using QuadeTra.LiveStats.AmericanFootball.Domain.Events.DefensiveExtraPoint;
using QuadeTra.LiveStats.AmericanFootball.Domain.Events.DefensiveTwoPointConversionReturn;

namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs
{
    public partial class ActionLogAggregator 
    {
        /// <summary>
        /// A rush is always by the offense, so it takes the play's team. It starts with no
        /// direction or scramble and relies on later events to fill them in.
        /// </summary>
        private void HandleEvent(RushAddedEvent @event)
        {
            var actionLogValue = GetOrCreateAggregatedValue(@event.FixtureId);

            var play = actionLogValue.GetPlay(@event.PlayId);

            var rushAction = new RushAction(@event.AggregateId, @event.DriveId, @event.PlayId, play.TeamId)
            {
                Period = @event.Period,
            };

            actionLogValue.AddGameActionAfter(@event.PreviousActionId, rushAction);

            var changesTracker = CreateChangesTracker(@event)
                .AddNewActions(rushAction);

            // Marks the action before as leading to a rush, for example a snap, so its outcome
            // stays in step with the new action.
            UpdateActionOutcome(actionLogValue, @event.PreviousActionId, ActionType.Rush, changesTracker);

            RaiseChanges(actionLogValue, changesTracker);
        }

        /// <summary>
        /// Direction and scramble are descriptive only and are not rechecked for play end or flags.
        /// </summary>
        private void HandleEvent(RushDirectionSetEvent @event)
        {
            var actionLogValue = GetOrCreateAggregatedValue(@event.FixtureId);

            var action = actionLogValue.GetGameAction<RushAction>(@event.AggregateId);
            action.Direction = @event.Direction;

            NotifyGameActionUpdated(actionLogValue, @event.Metadata.CorrelationId, @event.UtcEventTime, action);
        }

        private void HandleEvent(RushQBScrambleSetEvent @event)
        {
            var actionLogValue = GetOrCreateAggregatedValue(@event.FixtureId);

            var action = actionLogValue.GetGameAction<RushAction>(@event.AggregateId);
            action.QBScramble = @event.QBScramble;

            NotifyGameActionUpdated(actionLogValue, @event.Metadata.CorrelationId, @event.UtcEventTime, action);
        }
    }
}
