/*
 * Game action for a timeout, with its details kept in a TimeoutContainer. Add, insert and edit
 * each publish one event. The handlers registered in the constructor copy the container into the
 * aggregate, and for add and insert they also copy the gameset number. Edit first compares against
 * the stored container and publishes nothing when every compared field and the user flag match.
 */
using QuadeTra.eScoresheet.Volleyball.Domain.Events.GameActions.Timeout;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.Containers;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameActions;
using System;

namespace QuadeTra.eScoresheet.Volleyball.Domain.GameActions.Timeout
{
    public class Timeout : GameActionAggregate
    {
        public override ActionType ActionType => ActionType.Timeout;

        /// <summary>
        /// Null until an add or insert event is handled; EditTimeout reads it, so an add or insert
        /// must come before any edit.
        /// </summary>
        public TimeoutContainer TimeoutContainer { get; set; }

        public Timeout(string fixtureId, Guid id) : base(fixtureId, id)
        {
            EventDispatcher.Register<TimeoutAddedEvent>(this, HandleEvent);
            EventDispatcher.Register<TimeoutEditedEvent>(this, HandleEvent);
            EventDispatcher.Register<TimeoutInsertedEvent>(this, HandleEvent);
        }

        public void AddTimeout(TimeoutContainer timeout, int gamesetNumber)
        {
            PublishEvent(new TimeoutAddedEvent(gamesetNumber, timeout));
        }

        public void EditTimeout(TimeoutContainer timeout, bool isUserFlagged)
        {
            var previousTimeout = TimeoutContainer;
            // Compares five container fields plus the user flag: changing only Duration, or only
            // the flag, publishes an edit event, while resending identical values returns here.
            if (previousTimeout.TeamId == timeout.TeamId &&
                previousTimeout.Type == timeout.Type &&
                previousTimeout.Subtype == timeout.Subtype &&
                previousTimeout.Duration == timeout.Duration &&
                previousTimeout.Count == timeout.Count &&
                IsUserFlagged == isUserFlagged)
            {
                // No change.  Do not generate an event.
                return;
            }

            PublishEvent(new TimeoutEditedEvent(timeout, isUserFlagged));
        }

        public void InsertTimeout(TimeoutContainer timeout, int gamesetNumber, Guid afterActionId, bool isUserFlagged)
        {
            PublishEvent(new TimeoutInsertedEvent(afterActionId, timeout, gamesetNumber, isUserFlagged));
        }

        private void HandleEvent(TimeoutAddedEvent @event)
        {
            GamesetNumber = @event.GamesetNumber;
            TimeoutContainer = @event.Timeout;
        }

        private void HandleEvent(TimeoutEditedEvent @event)
        {
            // An edit replaces only the container; GamesetNumber keeps the value set by the add or
            // insert.
            TimeoutContainer = @event.Timeout;
        }

        private void HandleEvent(TimeoutInsertedEvent @event)
        {
            GamesetNumber = @event.GamesetNumber;
            TimeoutContainer = @event.Timeout;
        }
    }
}
