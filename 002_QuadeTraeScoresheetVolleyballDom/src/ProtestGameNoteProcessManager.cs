/*
 * Turns protest game actions into scoresheet game notes. When a protest is added, it stores the
 * protested rally's score and the event time. When a protest action is confirmed, it builds a text
 * message from that stored state and the protest's outcome, then sends a command to add a note
 * placed after the highest existing note position. When a protest action is cancelled and deleted,
 * it removes the note tagged with that protest's id. The confirm handler depends on an earlier
 * ProtestAddedEvent having filled both fields.
 */
using System;
using System.Linq;
using QuadeTra.eScoresheet.Volleyball.Domain.Commands.Common.GameNote;
using QuadeTra.eScoresheet.Volleyball.Domain.Events;
using QuadeTra.eScoresheet.Volleyball.Domain.Events.GameActions.Common;
using QuadeTra.eScoresheet.Volleyball.Domain.Events.GameActions.Protest;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameActions;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameActions.Protest;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameActions.Rally;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Actions.Interfaces;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Models;
using QuadeTra.LiveStats.Aggregation;
using QuadeTra.LiveStats.Infrastructure.Commanding;
using Actions = QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Actions;

namespace QuadeTra.eScoresheet.Volleyball.Domain.ProcessManagers
{
    public class ProtestGameNoteProcessManager : ProcessManagerBase
    {
        /// <summary>
        /// Event time of the latest ProtestAddedEvent; the confirm time minus this value gives the
        /// duration shown in the note.
        /// </summary>
        private DateTime _protestStartTime;
        /// <summary>
        /// Score of the protested rally, printed as "score before"; Initialize resets it to
        /// Score.Zero.
        /// </summary>
        private Score _scoreBeforeProtest;

        public ProtestGameNoteProcessManager(ICommandSender commandSender, ISharedActionAggregator actionLogAggregator) : base(commandSender, actionLogAggregator)
        {
        }

        protected override void Initialize()
        {
            _scoreBeforeProtest = Score.Zero;
        }

        protected override void RegisterEvents(Dispatcher dispatcher)
        {
            base.RegisterEvents(dispatcher);

            dispatcher.Register<ProtestAddedEvent>(this, HandleProtestAddedEvent);
            dispatcher.Register<GameActionConfirmedEvent>(this, HandleGameActionConfirmedEvent);
            dispatcher.Register<GameActionCancelledAndDeletedEvent>(this, HandleGameActionCancelledAndDeletedEvent);
        }

        private void HandleProtestAddedEvent(ProtestAddedEvent @event)
        {
            // The protested action is looked up as a RallyAction, and its score becomes the
            // "before" score.
            var protestedAction = SharedValue.GetGameAction<Actions.RallyAction>(@event.ProtestedActionId);
            _scoreBeforeProtest = protestedAction.Score;
            _protestStartTime = @event.UtcEventTime;
        }

        private void HandleGameActionConfirmedEvent(GameActionConfirmedEvent @event)
        {
            if (@event.ActionType != ActionType.Protest)
                return;

            var protestAction = SharedValue.GetGameAction<Actions.ProtestAction>(@event.AggregateId);
            // Notes are sorted by Position, so the last element holds the highest position.
            var orderedGameNotes = SharedValue.Setup.GameNotes.OrderBy(x => x.Position).ToArray();
            var lastGameNotePosition = orderedGameNotes.LastOrDefault()?.Position;
            var protestDuration = (@event.UtcEventTime - _protestStartTime);
            var protestMessage = GetProtestMessage(protestAction, protestDuration);

            // No notes, or a highest position of 0, places the note at 2; otherwise it goes one
            // past the highest, so notes at 1 and 3 put the new one at 4. The command factory
            // ignores its args.
            if (lastGameNotePosition == 0 || lastGameNotePosition == null)
                SendPendingCommand(null, args => CreateGameNoteCommand(@event, protestMessage, 2, protestDuration));
            else
                SendPendingCommand(null, args => CreateGameNoteCommand(@event, protestMessage, lastGameNotePosition.Value + 1, protestDuration));
        }

        private void HandleGameActionCancelledAndDeletedEvent(GameActionCancelledAndDeletedEvent @event)
        {
            if (@event.ActionType != ActionType.Protest)
                return;

            var gameNote = SharedValue.Setup.GameNotes
                .FirstOrDefault(x => x.ProtestId == @event.AggregateId);

            // A protest with no matching note gives nothing to delete.
            if (gameNote == null) return; 

            // The note id is captured now, but the command is built only when the pending send
            // runs.
            SendPendingCommand(null, args => GetDeleteGameNoteCommand(@event, gameNote.Id));
        }

        private string GetProtestMessage(Actions.ProtestAction protestAction, TimeSpan duration)
        {
            var protestedAction = SharedValue.GetGameAction<Actions.RallyAction>(protestAction.ProtestedActionId);
            var servingTeamName = GetTeamName(protestedAction.ServingTeam);
            // The caller team id is nullable and read with .Value, so the protest must have a
            // caller team.
            var protestingTeamName = GetTeamName(protestAction.ProtestCallerTeamId.Value);

            // Example result: "Set 2, score before 10 : 12, serving Lions, Tigers protested
            // resulting in replay rally score 10 : 12. Duration: 01:05".
            var message = $"Set {protestAction.GamesetNumber}, ";
            message += $"score before {_scoreBeforeProtest.TeamOneScore} : {_scoreBeforeProtest.TeamTwoScore}, ";

            message += $"serving\u00A0{servingTeamName}, {protestingTeamName} protested resulting ";
            message += $"in {ConvertProtestOutcome(protestAction.ProtestOutcome)} ";
            message += protestAction.ProtestOutcome == ProtestOutcome.Resume
                ? "no score change involved. "
                : $"score {protestAction.Score.TeamOneScore} : {protestAction.Score.TeamTwoScore}. ";

            // Only the Minutes and Seconds parts are used, so hours are dropped: 1h 02m 05s prints
            // as 02:05.
            message += $"Duration: {duration.Minutes:00}:{duration.Seconds:00}";

            return message;
        }

        /// <summary>
        /// ProtestId is set to the aggregate id of the triggering event, which is the id the cancel
        /// handler matches when it later finds this note.
        /// </summary>
        private static AddGameNoteCommand CreateGameNoteCommand(VolleyballEvent @event, string comment, int position,
            TimeSpan duration)
        {
            var command = new AddGameNoteCommand
            {
                Id = Guid.NewGuid(),
                FixtureId = @event.FixtureId,
                UserId = @event.Metadata.UserId,
                CorrelationId = @event.Metadata.CorrelationId,
                Comment = comment,
                Position = position,
                ProtestId = @event.AggregateId,
                Duration = duration,
            };

            return command;
        }

        /// <summary>
        /// Each delete command gets a new id and copies the user and correlation ids from the
        /// triggering event.
        /// </summary>
        private DeleteGameNoteCommand GetDeleteGameNoteCommand(VolleyballEvent @event, Guid gameNoteId)
        {
            var command = new DeleteGameNoteCommand
            {
                Id = Guid.NewGuid(),
                FixtureId = @event.FixtureId,
                UserId = @event.Metadata.UserId,
                CorrelationId = @event.Metadata.CorrelationId,
                GameNoteId = gameNoteId,
            };

            return command;
        }

        /// <summary>
        /// Any value other than TeamOne resolves to team two's name.
        /// </summary>
        private string GetTeamName(TeamId teamId) => teamId == TeamId.TeamOne
            ? SharedValue.Setup.TeamOneDetails.Name
            : SharedValue.Setup.TeamTwoDetails.Name;

        /// <summary>
        /// Null or unlisted outcomes give an empty string, which leaves "in  " with two spaces in
        /// the message.
        /// </summary>
        private string ConvertProtestOutcome(ProtestOutcome? outcome)
        {
            if (outcome.HasValue)
            {
                switch (outcome)
                {
                    case ProtestOutcome.Resume:
                        return "resume";
                    case ProtestOutcome.ReplayRally:
                        return "replay rally";
                    case ProtestOutcome.ReverseDecision:
                        return "reverse decision";
                };
            }
            return "";
        }
    }
} 
