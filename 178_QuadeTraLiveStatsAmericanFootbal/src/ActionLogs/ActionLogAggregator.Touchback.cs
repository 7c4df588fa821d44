using QuadeTra.LiveStats.AmericanFootball.Domain.Events.Touchback;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs.Actions;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared.Extension;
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
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs.Actions.DownServices;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs.Actions.DownServices.UpdateFourth;
using QuadeTra.LiveStats.AmericanFootball.Domain.Events.Interception;
using QuadeTra.LiveStats.AmericanFootball.Domain.Events.InterceptionWorkflow;
using QuadeTra.LiveStats.AmericanFootball.Domain.Events.Events;
using QuadeTra.LiveStats.AmericanFootball.Domain.Events.Kickoff.InterceptionWorkflow;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared.Workflows;
using QuadeTra.LiveStats.AmericanFootball.Domain.Events.KickoffWorkflow;
using QuadeTra.LiveStats.AmericanFootball.Domain.Events.HandofftoReceiverWorkflow;
using QuadeTra.LiveStats.AmericanFootball.Domain.Events.HandofftoReceiver;
using QuadeTra.LiveStats.AmericanFootball.Domain.Events.Conversion;
using QuadeTra.LiveStats.AmericanFootball.Domain.Events.Punt;
using QuadeTra.LiveStats.AmericanFootball.Domain.Events.SafetyKick;
using QuadeTra.LiveStats.AmericanFootball.Domain.Events.Muff;
using QuadeTra.LiveStats.AmericanFootball.Domain.Events.Pass;
using QuadeTra.LiveStats.AmericanFootball.Domain.Events.OutOfBounds;
using QuadeTra.LiveStats.AmericanFootball.Domain.Events.ExtraPoints.DefensiveExtraPointReturn;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared.Extensions;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared.LeagueRulesets.CFL;
using QuadeTra.LiveStats.AmericanFootball.Domain.Events.AfterCancellationWorkflow;
using QuadeTra.LiveStats.AmericanFootball.Domain.Events.AfterGainOrLossWorkflow;
using QuadeTra.LiveStats.AmericanFootball.Domain.Events.BeforeSnapWorkflow;
using QuadeTra.LiveStats.AmericanFootball.Domain.Events.Penalties.AfterCancellation.DefPassInterferenceDeclined;
using QuadeTra.LiveStats.AmericanFootball.Domain.Events.DefPassInterferenceDeclined;
using QuadeTra.LiveStats.AmericanFootball.Domain.Events.Fumble.Fumble;

namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs
{
    public partial class ActionLogAggregator
    {
        /// <summary>
        /// A touchback is credited to the team opposite the play's team, the side that receives the
        /// ball.
        /// </summary>
        private void HandleEvent(TouchbackAddedEvent @event)
        {
            var actionLogValue = GetOrCreateAggregatedValue(@event.FixtureId);

            var play = actionLogValue.GetPlay(@event.PlayId);

            var touchbackAction = new TouchbackAction(@event.AggregateId, @event.DriveId, @event.PlayId, play.TeamId.GetOppositeTeam())
            {
                Period = @event.Period,
            };

            // Inserted before the outcome update so the previous action can be found next to it.
            actionLogValue.AddGameActionAfter(@event.PreviousActionId, touchbackAction);

            var changesTracker = CreateChangesTracker(@event)
                .AddNewActions(touchbackAction);

            // The touchback becomes the outcome of the kick or action before it.
            UpdateActionOutcome(actionLogValue, @event.PreviousActionId, ActionType.Touchback, changesTracker);

            // A touchback ends the play, so play end and flags are recomputed right away, unlike
            // for a rush or muff.
            UpdatePlayEndAndFlags(actionLogValue, touchbackAction.PlayId, changesTracker);

            RaiseChanges(actionLogValue, changesTracker);
        }
    }
}
