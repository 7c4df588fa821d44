/*
 * Base for process managers that add and remove game notes tied to one kind of game action. Each
 * subclass fixes an ActionType; when an action of that type is confirmed,
 * SendGameNotePendingCommand queues a note after the last existing one and takes its text from the
 * virtual GetMessage, and when that action is cancelled and deleted, the note linked to it is
 * removed. Subclasses set StartTime from their own events, so a note's duration runs from that
 * time to the triggering event. GetTeamLetter and GetTeamName turn a team id into the text notes
 * show.
 */
using System;
using System.Linq;
using QuadeTra.eScoresheet.Volleyball.Domain.Commands.Common.GameNote;
using QuadeTra.eScoresheet.Volleyball.Domain.Events;
using QuadeTra.eScoresheet.Volleyball.Domain.Events.GameActions.Common;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameActions;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Actions;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Actions.Interfaces;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Models;
using QuadeTra.LiveStats.Aggregation.Dispatchers;
using QuadeTra.LiveStats.DataContracts.Commands;
using QuadeTra.LiveStats.Infrastructure.Commanding;
using Score = QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Models.Score;

namespace QuadeTra.eScoresheet.Volleyball.Domain.ProcessManagers.GameNotesProcessManagers
{
    public abstract class GameNoteProcessManager : ProcessManagerBase
    {
        /// <summary>
        /// Subclasses set this from their own start event; SendGameNotePendingCommand subtracts it
        /// from the triggering event's time to get the note duration.
        /// </summary>
        protected DateTime StartTime { get; set; }
        protected Score ScoreBefore { get; set; }

        protected ActionType ActionType { get; }

        protected GameNoteProcessManager(ActionType actionType, ICommandSender commandSender, ISharedActionAggregator actionLogAggregator) :
            base(commandSender, actionLogAggregator)
        {
            ActionType = actionType;
        }

        protected override void Initialize()
        {
            ScoreBefore = Score.Zero;
        }

        protected override void RegisterEvents(Dispatcher dispatcher)
        {
            base.RegisterEvents(dispatcher);
            dispatcher.Register<GameActionConfirmedEvent>(this, HandleGameActionConfirmedEvent);
            dispatcher.Register<GameActionCancelledAndDeletedEvent>(this, HandleGameActionCancelledAndDeletedEvent);
        }

        protected virtual void HandleGameActionConfirmedEvent(GameActionConfirmedEvent @event)
        {
            // Events for other action types are ignored, so each subclass adds notes only for its
            // own action type.
            if (@event.ActionType != ActionType)
            {
                return;
            }

            SendGameNotePendingCommand(@event);
        }

        protected virtual void HandleGameActionCancelledAndDeletedEvent(GameActionCancelledAndDeletedEvent @event)
        {
            if (@event.ActionType != ActionType)
            {
                return;
            }

            // Notes are matched through LinkedActionId, which CreateGameNoteCommand sets to the
            // triggering event's aggregate id; with no linked note there is nothing to delete.
            var gameNote = SharedValue.Setup.GameNotes.FirstOrDefault(x => x.LinkedActionId == @event.AggregateId);

            if (gameNote is null)
            {
                return;
            }

            SendPendingCommand(null, _ => GetDeleteGameNoteCommand(@event, gameNote.Id));
        }

        protected virtual string GetMessage(VolleyballEvent @event, TimeSpan duration)
        {
            // Empty by default; subclasses override this to word the note.
            return "";
        }

        protected void SendGameNotePendingCommand(VolleyballEvent @event)
        {
            // Sorting by position makes the last element the highest position; e.g. notes at 2, 5
            // and 3 give 5, so the new note goes to 6.
            var gameNotes = SharedValue.Setup.GameNotes.OrderBy(x => x.Position).ToArray();
            var lastGameNotePosition = gameNotes.LastOrDefault()?.Position;
            var duration = @event.UtcEventTime - StartTime;
            // The message is built now, before queueing, from the shared state as it stands at
            // this event.
            var message = GetMessage(@event, duration);

            // With no notes yet, or a highest position of 0, the new note is placed at position 2.
            if (!lastGameNotePosition.HasValue || lastGameNotePosition == 0)
            {
                SendPendingCommand(null, _ => CreateGameNoteCommand(@event, message, 2, duration));
                return;
            }

            SendPendingCommand(null, _ => CreateGameNoteCommand(@event, message, lastGameNotePosition.Value + 1, duration));
        }

        protected static AddGameNoteCommand CreateGameNoteCommand(VolleyballEvent @event, string comment, int position, TimeSpan duration)
        {
            return new AddGameNoteCommand
            {
                Id = Guid.NewGuid(),
                FixtureId = @event.FixtureId,
                UserId = nameof(GameNoteProcessManager),
                CorrelationId = @event.Metadata.CorrelationId,
                Comment = comment,
                Position = position,
                LinkedActionId = @event.AggregateId,
                Duration = duration
            };
        }

        protected DeleteGameNoteCommand GetDeleteGameNoteCommand(VolleyballEvent @event, Guid gameNoteId)
        {
            return new DeleteGameNoteCommand
            {
                Id = Guid.NewGuid(),
                FixtureId = @event.FixtureId,
                UserId = nameof(GameNoteProcessManager),
                CorrelationId = @event.Metadata.CorrelationId,
                GameNoteId = gameNoteId
            };
        }

        protected string GetTeamName(TeamId teamId)
        {
            // A missing team name becomes an empty string.
            return teamId == TeamId.TeamOne ? (SharedValue.Setup.TeamOneDetails.Name ?? string.Empty) : SharedValue.Setup.TeamTwoDetails.Name ?? string.Empty;
        }

        protected char GetTeamLetter(TeamId teamId)
        {
            // Team "A" is the team the first-set coin toss put on the left, with team one assumed
            // when there is no first-set toss; e.g. if team two started on the left, team two is
            // "A" and team one "B".
            var firstTeamOnLeftSideInFirstGame = SharedValue.GetGameActions<CoinTossAction>().FirstOrDefault(s => s.GamesetNumber == 1)?.GetStartingLeftSideTeamId() ?? TeamId.TeamOne;
            return teamId != firstTeamOnLeftSideInFirstGame ? 'B' : 'A';
        }
    }
}
