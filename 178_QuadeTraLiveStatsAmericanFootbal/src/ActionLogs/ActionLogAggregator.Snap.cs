/*
 * Applies snap events to the fixture's action log. SnapAddedEvent builds a SnapAction from its
 * play: the play's team, its line of scrimmage as the yard line, and its default snap players. It
 * inserts the snap and records it as the play's starting action. Later events find the snap by the
 * event's aggregate id and set one field. Kicker, punter, holder position and QB edits go through
 * a changes tracker and UpdatePlayEndAndFlags. The other edits send a single-action notification.
 * Kicker and punter are also copied onto the next field goal or punt in the same play when one
 * exists.
 */
using QuadeTra.LiveStats.AmericanFootball.Domain.Events.Snap;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs.Actions;
using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs
{
    public partial class ActionLogAggregator
    {
        private void HandleEvent(SnapAddedEvent @event)
        {
            var actionLogValue = GetOrCreateAggregatedValue(@event.FixtureId);

            // The play must already exist, since the team, line of scrimmage and default snap
            // players all come from it.
            var play = actionLogValue.GetPlay(@event.PlayId);

            var action = new SnapAction(@event.AggregateId, @event.DriveId, @event.PlayId, play.TeamId)
            {
                YardLine = play.LineOfScrimmage,
                Formation = @event.Formation,
                IsHuddle = @event.IsHuddle,
                QbId = @event.QbId,
                DefaultSnapPlayers = actionLogValue.GetDefaultSnapPlayers(play),
                Period = @event.Period,
            };

            actionLogValue.AddGameActionAfter(@event.PreviousActionId, action);

            // Set after insertion, so the play stores the snap's Id as the action it starts with.
            play.StartingGameActionId = action.Id;

            var changesTracker = CreateChangesTracker(@event)
                .AddNewActions(action);

            RaiseChanges(actionLogValue, changesTracker);
        }

        private void HandleEvent(SnapFormationSetEvent @event)
        {
            var actionLogValue = GetOrCreateAggregatedValue(@event.FixtureId);

            var action = actionLogValue.GetGameAction<SnapAction>(@event.AggregateId);
            // Formation, huddle, holder id, long snapper, misc fumble, snapper and fumbled player
            // all take this short path: set the field, then notify for this action alone.
            action.Formation = @event.Formation;

            NotifyGameActionUpdated(actionLogValue, @event.Metadata.CorrelationId, @event.UtcEventTime, action);
        }

        private void HandleEvent(SnapHuddleSetEvent @event)
        {
            var actionLogValue = GetOrCreateAggregatedValue(@event.FixtureId);

            var action = actionLogValue.GetGameAction<SnapAction>(@event.AggregateId);
            action.IsHuddle = @event.IsHuddle;

            NotifyGameActionUpdated(actionLogValue, @event.Metadata.CorrelationId, @event.UtcEventTime, action);
        }

        private void HandleEvent(SnapKickerAssignedEvent @event)
        {
            var actionLogValue = GetOrCreateAggregatedValue(@event.FixtureId);

            var action = actionLogValue.GetGameAction<SnapAction>(@event.AggregateId);
            action.Kicker = @event.Kicker;

            var changesTracker = CreateChangesTracker(@event)
                .AddUpdatedActions(action);

            // Update the associated field goal
            var associatedFieldGoalAction = actionLogValue.GetNextActionOfPlayOrDefault<FieldGoalAction>(action.PlayId, @event.AggregateId);
            // Only the next field goal after the snap in this play is changed. With none yet, the
            // kicker stays on the snap alone, and this handler does not copy it to a field goal
            // added later.
            if (associatedFieldGoalAction != null)
            {
                associatedFieldGoalAction.PlayerOrTeam = @event.Kicker;
                changesTracker.AddUpdatedActions(associatedFieldGoalAction);
            }

            // Runs once both actions are in the tracker, so its own updates are raised in the same
            // RaiseChanges call.
            UpdatePlayEndAndFlags(actionLogValue, action.PlayId, changesTracker);

            RaiseChanges(actionLogValue, changesTracker);
        }

        private void HandleEvent(SnapPunterAssignedEvent @event)
        {
            var actionLogValue = GetOrCreateAggregatedValue(@event.FixtureId);

            var action = actionLogValue.GetGameAction<SnapAction>(@event.AggregateId);
            // Stored on the snap first; the punt below receives a second copy of the same value.
            action.Punter = @event.Punter;

            var changesTracker = CreateChangesTracker(@event)
                .AddUpdatedActions(action);

            // Update the associated punt
            var associatedPunt = actionLogValue.GetNextActionOfPlayOrDefault<PuntAction>(action.PlayId, action.Id);
            // The search starts after the snap's own Id, and only the next punt in the play
            // receives the punter.
            if (associatedPunt != null)
            {
                associatedPunt.Punter = @event.Punter;
                changesTracker.AddUpdatedActions(associatedPunt);
            }

            UpdatePlayEndAndFlags(actionLogValue, action.PlayId, changesTracker);

            RaiseChanges(actionLogValue, changesTracker);
        }

        private void HandleEvent(SnapHolderAssignedEvent @event)
        {
            var actionLogValue = GetOrCreateAggregatedValue(@event.FixtureId);

            var action = actionLogValue.GetGameAction<SnapAction>(@event.AggregateId);
            action.HolderId = @event.HolderId;

            NotifyGameActionUpdated(actionLogValue, @event.Metadata.CorrelationId, @event.UtcEventTime, action);
        }

        private void HandleEvent(SnapLongSnapperAssignedEvent @event)
        {
            var actionLogValue = GetOrCreateAggregatedValue(@event.FixtureId);

            var action = actionLogValue.GetGameAction<SnapAction>(@event.AggregateId);
            action.LongSnapperId = @event.LongSnapperId;

            NotifyGameActionUpdated(actionLogValue, @event.Metadata.CorrelationId, @event.UtcEventTime, action);
        }

        private void HandleEvent(SnapHolderPositionSetEvent @event)
        {
            var actionLogValue = GetOrCreateAggregatedValue(@event.FixtureId);

            var action = actionLogValue.GetGameAction<SnapAction>(@event.AggregateId);
            action.HolderPosition = @event.HolderPosition;

            var changesTracker = CreateChangesTracker(@event)
                .AddUpdatedActions(action);

            // Holder position, unlike holder id, is followed by a play end and flag recomputation.
            UpdatePlayEndAndFlags(actionLogValue, action.PlayId, changesTracker);

            RaiseChanges(actionLogValue, changesTracker);
        }

        private void HandleEvent(SnapQbAssignedEvent @event)
        {
            var actionLogValue = GetOrCreateAggregatedValue(@event.FixtureId);

            var action = actionLogValue.GetGameAction<SnapAction>(@event.AggregateId);

            action.QbId = @event.QbId;

            var changesTracker = CreateChangesTracker(@event)
                .AddUpdatedActions(action);

            // A quarterback change also reruns play end and flags for the snap's play, and their
            // results are raised together with the snap.
            UpdatePlayEndAndFlags(actionLogValue, action.PlayId, changesTracker);

            RaiseChanges(actionLogValue, changesTracker);
        }

        private void HandleEvent(SnapMiscFumbleSetEvent @event)
        {
            var actionLogValue = GetOrCreateAggregatedValue(@event.FixtureId);

            var action = actionLogValue.GetGameAction<SnapAction>(@event.AggregateId);
            // The misc-fumble flag only notifies; no play end or flag pass follows.
            action.MiscFumble = @event.MiscFumble;

            NotifyGameActionUpdated(actionLogValue, @event.Metadata.CorrelationId, @event.UtcEventTime, action);
        }

        private void HandleEvent(SnapperAssignedEvent @event)
        {
            var actionLogValue = GetOrCreateAggregatedValue(@event.FixtureId);

            var action = actionLogValue.GetGameAction<SnapAction>(@event.AggregateId);
            action.SnapperId = @event.PlayerId;

            NotifyGameActionUpdated(actionLogValue, @event.Metadata.CorrelationId, @event.UtcEventTime, action);
        }

        private void HandleEvent(SnapFumbledPlayerChangedEvent @event)
        {
            var actionLogValue = GetOrCreateAggregatedValue(@event.FixtureId);

            var action = actionLogValue.GetGameAction<SnapAction>(@event.AggregateId);
            // Records which player fumbled the snap; no other action in the play is touched.
            action.FumbledPlayerId = @event.PlayerId;

            NotifyGameActionUpdated(actionLogValue, @event.Metadata.CorrelationId, @event.UtcEventTime, action);
        }
    }
}
