using QuadeTra.LiveStats.AmericanFootball.Domain.Events.Muff;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs.Actions;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;
using QuadeTra.LiveStats.AmericanFootball.Domain.Events.Penalties.DeadBall;
using QuadeTra.LiveStats.AmericanFootball.Domain.Events.Penalties.Shared;
using QuadeTra.LiveStats.AmericanFootball.Domain.Events.Penalties.BeforeSnap;
using QuadeTra.LiveStats.AmericanFootball.Domain.Events.Penalties.InFlight;
using QuadeTra.LiveStats.AmericanFootball.Domain.Events.Penalties.AfterGainOrLoss;
using QuadeTra.LiveStats.AmericanFootball.Domain.Events.Penalties.AfterCancellation;
using QuadeTra.LiveStats.AmericanFootball.Domain.Events.Penalties.Unsportsmanlike;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared.LeagueRulesets;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs.Application.Outcome;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Outcome.Pass.Catch;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Outcome.Pass;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Outcome.Sack;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Outcome.Sack.In_Out_Marker;
using QuadeTra.LiveStats.AmericanFootball.Domain.Events.Conversion;
using QuadeTra.LiveStats.AmericanFootball.Domain.Events.Fumble.Fumble;
using QuadeTra.LiveStats.AmericanFootball.Domain.Events.Interception;

namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs
{
    public partial class ActionLogAggregator
    {
        /// <summary>
        /// A muff takes its team from the event, because either side may touch the ball.
        /// </summary>
        private void HandleEvent(MuffAddedEvent @event)
        {
            var actionLogValue = GetOrCreateAggregatedValue(@event.FixtureId);

            var muffAction = new MuffAction(@event.AggregateId, @event.DriveId, @event.PlayId, @event.TeamId)
            {
                Period = @event.Period,
            };

            actionLogValue.AddGameActionAfter(@event.PreviousActionId, muffAction);

            // Recomputed after the insert, since the muff may change which team holds the ball
            // within the play.
            UpdatePossessionLoss(actionLogValue, muffAction.PlayId);

            var changesTracker = CreateChangesTracker(@event)
                .AddNewActions(muffAction);

            // The previous action records the muff as its outcome in the same change set.
            UpdateActionOutcome(actionLogValue, @event.PreviousActionId, ActionType.Muff, changesTracker);

            RaiseChanges(actionLogValue, changesTracker);
        }
    }
}
