/*
 * Writes a game note for a confirmed medical assistance, describing a recovery interruption by its
 * time, set, score, serving team, player, team, type, end time, outcome and elapsed duration. The
 * time of the MedicalAssistanceAddedEvent becomes StartTime, and when the base class later handles
 * the confirmation of the MedicalAssistance action, it calls GetMessage with the time elapsed
 * since then. Medical timeouts get an empty message.
 */
using System;
using System.Linq;
using QuadeTra.eScoresheet.Volleyball.Domain.Events.GameActions.MedicalAssistance;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameActions;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameActions.MedicalAssistance;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Actions;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Actions.Interfaces;
using QuadeTra.LiveStats.Aggregation.Dispatchers;
using QuadeTra.LiveStats.Infrastructure.Commanding;

namespace QuadeTra.eScoresheet.Volleyball.Domain.ProcessManagers.GameNotesProcessManagers
{
    public class MedicalAssistanceGameNoteProcessManager : GameNoteProcessManager
    {
        public MedicalAssistanceGameNoteProcessManager(ICommandSender commandSender, ISharedActionAggregator actionLogAggregator)
            : base(ActionType.MedicalAssistance, commandSender, actionLogAggregator)
        {
        }

        protected override void RegisterEvents(Dispatcher dispatcher)
        {
            base.RegisterEvents(dispatcher);
            dispatcher.Register<MedicalAssistanceAddedEvent>(this, HandleMedicalAssistanceAddedEvent);
        }

        private void HandleMedicalAssistanceAddedEvent(MedicalAssistanceAddedEvent @event)
        {
            // The later confirmation measures the note's duration from this moment.
            StartTime = @event.UtcEventTime;
        }

        protected override string GetMessage(Events.VolleyballEvent @event, TimeSpan duration)
        {
            // The assistance action and, further down, the recovery-interruption action are both
            // loaded by the event's aggregate id.
            var medicalAssist = SharedValue.GetGameAction<MedicalAssistanceAction>(@event.AggregateId);

            var type = GetType(medicalAssist.MedicalAssistanceType);

            // A medical timeout gets empty note text; only recovery interruptions are described.
            if (medicalAssist.MedicalAssistanceType == MedicalAssistanceType.MedicalTimeout)
            {
                return "";
            }

            var recoveryInterruption = SharedValue.GetGameAction<RecoveryInterruptionAction>(@event.AggregateId);

            // With no serving team recorded, the serving slot is left blank.
            var serving = recoveryInterruption.Serving.HasValue ? GetTeamName(recoveryInterruption.Serving.Value) : "";
            var outcome = GetOutcome(recoveryInterruption.Outcome);

            // Looks up the suspended player's uniform number in their own team's roster; First
            // throws if the id is not there.
            var playerSuspended = (recoveryInterruption.Player.TeamId == TeamId.TeamOne ? SharedValue.Setup.TeamOnePlayers : SharedValue.Setup.TeamTwoPlayers).First(x => x.Id == recoveryInterruption.Player.PlayerId).UniformNumber;

            // The letter follows the first-set coin toss, as GetTeamLetter decides.
            var team = $"Team {GetTeamLetter(recoveryInterruption.Player.TeamId)}";

            // Times are shown in local time, and the end time is the start plus the assistance
            // duration, e.g. 14:05:10 plus three minutes gives 14:08:10; Minutes and Seconds are
            // components of the elapsed duration, so 75 seconds prints as 01 and 15.
            return string.Format(Properties.Resources.GameNote_MedicalAssistance,
                $"{medicalAssist.Time.ToLocalTime():HH:mm:ss}",
                medicalAssist.GamesetNumber,
                medicalAssist.Score.TeamOneScore,
                medicalAssist.Score.TeamTwoScore,
                serving,
                playerSuspended,
                team,
                type,
                $"{medicalAssist.Time.ToLocalTime() + medicalAssist.Duration:HH:mm:ss}",
                outcome,
                $"{duration.Minutes:00}",
                $"{duration.Seconds:00}");
        }

        /// <summary>
        /// Short codes for the note; a null or unknown type gives an empty string.
        /// </summary>
        private static string GetType(MedicalAssistanceType? type)
        {
            return type switch
            {
                MedicalAssistanceType.MedicalTimeout => "MTO",
                MedicalAssistanceType.RecoveryInterruption => "RIT",
                _ => ""
            };
        }

        /// <summary>
        /// Lower-case outcome words for the note; a null or unknown outcome gives an empty string.
        /// </summary>
        private static string GetOutcome(RecoveryInterruptionOutcome? outcome)
        {
            return outcome switch
            {
                RecoveryInterruptionOutcome.Resume => "resume",
                RecoveryInterruptionOutcome.Forfeit => "forfeit",
                _ => ""
            };
        }
    }
}
