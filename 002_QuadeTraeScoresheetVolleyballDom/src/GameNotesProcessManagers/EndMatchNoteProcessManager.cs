/*
 * Adds a game note when a match ends by forfeit or incomplete team, and words that note from the
 * end-match action and the action logged just before it. On a MatchEndedEvent the handler records
 * the event time as StartTime and, only for those two reasons, asks the base class to queue an
 * AddGameNoteCommand, which calls back into GetMessage for the text. GetMessage tries, in order,
 * an injury message when the previous action was a medical timeout or recovery interruption, then
 * an incomplete-team message, then a forfeit message, and otherwise falls back to the generic
 * forfeit text. The losing team is always named by its A/B letter from the first-set coin toss.
 */
using System;
using System.Linq;
using QuadeTra.eScoresheet.Volleyball.Domain.Commands.Common.GameNote;
using QuadeTra.eScoresheet.Volleyball.Domain.Events.GameActions.Match;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.Common;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.Extensions;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameActions;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameActions.MedicalAssistance;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Actions;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Actions.Interfaces;
using QuadeTra.LiveStats.Aggregation.Dispatchers;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Infrastructure.Commanding;

namespace QuadeTra.eScoresheet.Volleyball.Domain.ProcessManagers.GameNotesProcessManagers
{
    public class EndMatchNoteProcessManager : GameNoteProcessManager
    {
        /// <summary>
        /// Fixes the action type to EndMatch, so the inherited confirm and cancel handlers react
        /// only to end-match actions.
        /// </summary>
        public EndMatchNoteProcessManager(ICommandSender commandSender, ISharedActionAggregator actionLogAggregator)
            : base(ActionType.EndMatch, commandSender, actionLogAggregator)
        {
        }

        /// <summary>
        /// Calls the base registration for the confirmed and cancelled events and also handles
        /// MatchEndedEvent here.
        /// </summary>
        protected override void RegisterEvents(Dispatcher dispatcher)
        {
            base.RegisterEvents(dispatcher);
            // Registered after the base handlers, so those stay in place and this one adds notes
            // straight from the match-ended event.
            dispatcher.Register<MatchEndedEvent>(this, HandleMatchEndedEvent);
        }

        private void HandleMatchEndedEvent(MatchEndedEvent @event)
        {
            // Set before the send, so the duration that SendGameNotePendingCommand computes (event
            // time minus StartTime) is zero for this note.
            StartTime = @event.UtcEventTime;

            // Matches that end for any other reason get no note from this handler.
            if (@event.Reason.NotIn(ReasonOfEnding.Forfeit, ReasonOfEnding.IncompleteTeam))
            {
                return;
            }

            SendGameNotePendingCommand(@event);
        }

        protected override string GetMessage(Events.VolleyballEvent @event, TimeSpan duration)
        {
            // The end-match action shares its aggregate id with the event, and its own id locates
            // the entry just before it in the action log.
            var endMatchAction = SharedValue.GetGameAction<EndMatchAction>(@event.AggregateId);
            var lastGameAction = SharedValue.ActionLog.GetPreviousGameAction(endMatchAction.Id);

            string message;

            // An injury ending is recognised only when the action right before the end was a
            // medical timeout or recovery interruption; each branch returns only if it produced
            // text, and otherwise falls through to the reason checks.
            switch (lastGameAction)
            {
                case MedicalTimeoutAction medicalTimeout:
                    message = GetPlayerInjuryMessage(endMatchAction, medicalTimeout);
                    if (message != null)
                    {
                        return message;
                    }

                    break;
                case RecoveryInterruptionAction recoveryInterruption:

                    message = GetPlayerInjuryMessage(endMatchAction, recoveryInterruption);
                    if (message != null)
                    {
                        return message;
                    }

                    break;
            }

            // Each reason branch gets null back when no winner is recorded, which leads to the
            // generic forfeit text at the end.
            if (endMatchAction.Reason == ReasonOfEnding.IncompleteTeam)
            {
                message = GetIncompleteTeamMessage(endMatchAction);
                if (message != null)
                {
                    return message;
                }
            }

            if (endMatchAction.Reason == ReasonOfEnding.Forfeit)
            {
                message = GetForfeitMessage(endMatchAction);
                if (message != null)
                {
                    return message;
                }
            }

            // Used when nothing more specific applied, including any match with no winner set.
            return Properties.Resources.GameNote_Forfeit;
        }

        private string GetPlayerInjuryMessage(EndMatchAction endMatchAction, MedicalTimeoutAction medicalTimeoutAction)
        {
            // Keeps injuries whose player was not replaced and whose team is not the winner; e.g.
            // two unreplaced injuries on the losing side give two entries.
            var injuries = medicalTimeoutAction.Injuries.Where(x => x.PlayerInId == null && x.TeamId != endMatchAction.Winner).ToArray();

            if (injuries.Length == 0)
            {
                return null;
            }

            // The roster comes from the first kept injury's team, every kept injury is looked up
            // in that one roster, and First throws if a player id is not in it.
            var players = injuries[0].TeamId == TeamId.TeamOne
                ? SharedValue.Setup.TeamOnePlayers
                : SharedValue.Setup.TeamTwoPlayers;

            var playerNumberList = string.Empty;

            // Builds a list such as "#7, #12": only the first number is written without a leading
            // comma.
            foreach (var injury in injuries)
            {
                var playerNumber = players.First(x => x.Id == injury.PlayerOutId).UniformNumber;

                if (string.IsNullOrEmpty(playerNumberList))
                {
                    playerNumberList = $"#{playerNumber}";
                }
                else
                {
                    playerNumberList += $", #{playerNumber}";
                }
            }

            // The named team is the opposite of the winner, and the singular or plural resource is
            // picked by injury count; without a winner, null is returned even though injuries were
            // found.
            if (endMatchAction.Winner.HasValue)
            {
                return string.Format(injuries.Length == 1
                    ? Properties.Resources.GameNote_TeamForfeitsDueInjuryOfPlayer
                    : Properties.Resources.GameNote_TeamForfeitsDueInjuryOfPlayers, GetTeamLetter(endMatchAction.Winner.Value.GetOppositeTeam()), playerNumberList);
            }

            return null;
        }

        private string GetPlayerInjuryMessage(EndMatchAction endMatchAction, RecoveryInterruptionAction recoveryInterruptionAction)
        {
            // Only an interruption that ended in forfeit explains the match end; any other outcome
            // yields null.
            if (recoveryInterruptionAction.Outcome != RecoveryInterruptionOutcome.Forfeit)
            {
                return null;
            }

            var players = recoveryInterruptionAction.Player.TeamId == TeamId.TeamOne
                ? SharedValue.Setup.TeamOnePlayers
                : SharedValue.Setup.TeamTwoPlayers;

            // Holds the player's uniform number, which is printed as "#n".
            var playerId = players.First(x => x.Id == recoveryInterruptionAction.Player.PlayerId).UniformNumber;

            if (endMatchAction.Winner.HasValue)
            {
                // The singular resource is used because one player is involved.
                return string.Format(Properties.Resources.GameNote_TeamForfeitsDueInjuryOfPlayer, GetTeamLetter(endMatchAction.Winner.Value.GetOppositeTeam()), $"#{playerId}");
            }

            return null;
        }

        /// <summary>
        /// Names the loser by letter, or returns null without a winner so GetMessage moves on to
        /// the next check.
        /// </summary>
        private string GetIncompleteTeamMessage(EndMatchAction endMatchAction)
        {
            if (endMatchAction.Winner.HasValue)
            {
                return string.Format(Properties.Resources.GameNote_TeamForfeitsDueIncompleteTeam, GetTeamLetter(endMatchAction.Winner.Value.GetOppositeTeam()));
            }

            return null;
        }

        /// <summary>
        /// Same rule as the incomplete-team message, with the plain forfeit resource.
        /// </summary>
        private string GetForfeitMessage(EndMatchAction endMatchAction)
        {
            if (endMatchAction.Winner.HasValue)
            {
                return string.Format(Properties.Resources.GameNote_TeamForfeits, GetTeamLetter(endMatchAction.Winner.Value.GetOppositeTeam()));
            }

            return null;
        }
    }
}
