/*
 * Builds the game note text for a volleyball protest. When a protest is added, the score of the
 * protested rally and the event time are saved as starting state. GetMessage later combines that
 * state with the stored protest and rally actions from SharedValue to fill a resource template.
 * The protest-added handler must therefore run before a message is built for the same protest.
 */
using QuadeTra.eScoresheet.Volleyball.Domain.Events.GameActions.Protest;
using QuadeTra.eScoresheet.Volleyball.Domain.ProcessManagers.Properties;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameActions;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameActions.Protest;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Actions;
using QuadeTra.LiveStats.Aggregation.Dispatchers;
using QuadeTra.LiveStats.Infrastructure.Commanding;
using System;

namespace QuadeTra.eScoresheet.Volleyball.Domain.ProcessManagers.GameNotesProcessManagers
{
    public class ProtestGameNoteProcessManager : GameNoteProcessManager
    {
        public ProtestGameNoteProcessManager(ICommandSender commandSender, QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Actions.Interfaces.ISharedActionAggregator actionLogAggregator)
            : base(ActionType.Protest, commandSender, actionLogAggregator) {
        }

        protected override void RegisterEvents(Dispatcher dispatcher)
        {
            base.RegisterEvents(dispatcher);
            // Protest-specific handling is added after the base registrations.
            dispatcher.Register<ProtestAddedEvent>(this, HandleProtestAddedEvent);
        }

        private void HandleProtestAddedEvent(ProtestAddedEvent @event)
        {
            // The score comes from the protested rally, not the protest, so the note shows the
            // score as it stood before the protest.
            var rallyAction = SharedValue.GetGameAction<RallyAction>(@event.ProtestedActionId);
            this.ScoreBefore = rallyAction.Score;
            this.StartTime = @event.UtcEventTime;
        }

        protected override string GetMessage(Events.VolleyballEvent @event, TimeSpan duration)
        {
            // The event's AggregateId is used as the protest action's id, and that action leads to
            // the protested rally.
            var protestAction = SharedValue.GetGameAction<ProtestAction>(@event.AggregateId);
            var rallyAction = SharedValue.GetGameAction<RallyAction>(protestAction.ProtestedActionId);
            var servingTeamName = GetTeamName(rallyAction.ServingTeam);
            // The caller team id must be set, or .Value throws InvalidOperationException.
            var protestCallerTeamName = GetTeamName(protestAction.ProtestCallerTeamId!.Value);
            // A Resume outcome leaves the score unchanged, so its template omits the after-score.
            // Any other outcome, including null, also prints the protest action's score. Durations
            // are zero-padded, so 3 min 7 s gives "03" and "07".
            return protestAction.ProtestOutcome switch
            {
                ProtestOutcome.Resume => string.Format(
                    Resources.GameNote_ProtestResume,
                    protestAction.GamesetNumber,
                    this.ScoreBefore!.TeamOneScore, this.ScoreBefore.TeamTwoScore,
                    servingTeamName, protestCallerTeamName,
                    ConvertProtestOutcome(protestAction.ProtestOutcome),
                    $"{duration.Minutes:00}", $"{duration.Seconds:00}"),
                _ => string.Format(
                    Resources.GameNote_ProtestWithScoreChange,
                    protestAction.GamesetNumber,
                    this.ScoreBefore!.TeamOneScore, this.ScoreBefore.TeamTwoScore,
                    servingTeamName, protestCallerTeamName,
                    ConvertProtestOutcome(protestAction.ProtestOutcome),
                    protestAction.Score.TeamOneScore, protestAction.Score.TeamTwoScore,
                    $"{duration.Minutes:00}", $"{duration.Seconds:00}")
            };
        }

        private static string ConvertProtestOutcome(ProtestOutcome? outcome)
        {
            // A null or unlisted outcome yields an empty string.
            return outcome switch
            {
                ProtestOutcome.Resume => "resume",
                ProtestOutcome.ReplayRally => "replay rally",
                ProtestOutcome.ReverseDecision => "reverse decision",
                _ => ""
            };
        }
    }
}
