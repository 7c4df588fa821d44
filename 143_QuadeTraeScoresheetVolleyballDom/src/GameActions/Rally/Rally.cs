/*
 * Tracks one rally as an event-sourced aggregate, holding its serving team, gameset, user flag and
 * lifecycle status. Factories and command methods publish events, and the handlers registered in
 * the constructor rebuild state from them. Status moves from Started to Completed through either
 * closing event, and to Cancelled when the action is cancelled and deleted. Both the original and
 * the V2 edited and inserted events are handled, so streams containing either form still rebuild
 * state.
 */
using QuadeTra.eScoresheet.Volleyball.Domain.Events.GameActions.Common;
using QuadeTra.eScoresheet.Volleyball.Domain.Events.GameActions.Rally;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.Containers;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameActions;
using System;

namespace QuadeTra.eScoresheet.Volleyball.Domain.GameActions.Rally
{
    public class Rally : DisableableGameActionAggregate
    {
        public override ActionType ActionType => ActionType.Rally;
        public TeamId ServingTeam { get; set; }
        public Guid AfterActionId { get; set; }

        /// <summary>
        /// Only RallyAddedEvent and ServedAndRallyStartedEvent set Started. Inserted rallies keep
        /// the default value unless a later event changes it.
        /// </summary>
        public RallyStatus Status { get; private set; }

        public Rally(string fixtureId, Guid id)
            : base(fixtureId, id)
        {
            // Each event type needs its handler registered here before publishing, or its state
            // change is not applied.
            EventDispatcher.Register<ServedAndRallyStartedEvent>(this, HandleEvent);
            EventDispatcher.Register<PointAddedAndRallyClosedEvent>(this, HandleEvent);
            EventDispatcher.Register<RallyEditedEvent>(this, HandleEvent);
            EventDispatcher.Register<RallyInsertedEvent>(this, HandleEvent);
            EventDispatcher.Register<RallyAddedEvent>(this, HandleEvent);
            EventDispatcher.Register<RallyEditedEventV2>(this, HandleEvent);
            EventDispatcher.Register<RallyInsertedEventV2>(this, HandleEvent);
            EventDispatcher.Register<RallyClosedEvent>(this, HandleEvent);
        }

        /// <summary>
        /// serverId and serverPosition are accepted but not placed in the event. Only the gameset
        /// and serving team are recorded on the rally.
        /// </summary>
        public static Rally AddRally(string fixtureId, int gamesetNumber, TeamId teamId, long serverId,
                                      int serverPosition)
        {
            var aggregate = new Rally(fixtureId, Guid.NewGuid());
            aggregate.PublishEvent(new RallyAddedEvent(gamesetNumber, teamId));
            return aggregate;
        }

        public static Rally InsertRally(string fixtureId, Guid afterActionId, int gamesetId,
                                        RallyContainer rallyContainer, bool isUserFlagged)
        {
            var rallyAggregate = new Rally(fixtureId, Guid.NewGuid());
            // Only ServingTeam is taken from the container. AfterActionId is stored so the rally
            // can be positioned after an existing action.
            rallyAggregate.PublishEvent(new RallyInsertedEventV2(rallyContainer.ServingTeam, afterActionId, gamesetId, isUserFlagged));
            return rallyAggregate;
        }

        public void EditRallyAction(TeamId servingTeam, bool isUserFlagged)
        {
            // No event is published when both the serving team and the flag are unchanged.
            if (ServingTeam == servingTeam && IsUserFlagged == isUserFlagged)
            {
                return;
            }

            PublishEvent(new RallyEditedEventV2(servingTeam, isUserFlagged));
        }

        public void CloseRally()
        {
            // Closing works only from Started, so a second close, or a close on a cancelled or
            // inserted rally, publishes nothing.
            if (Status != RallyStatus.Started)
            {
                return;
            }

            PublishEvent(new RallyClosedEvent());
        }

        private void HandleEvent(ServedAndRallyStartedEvent @event)
        {
            Status = RallyStatus.Started;
            GamesetNumber = @event.GamesetNumber;
            ServingTeam = @event.ServingTeam;
        }

        private void HandleEvent(PointAddedAndRallyClosedEvent @event)
        {
            Status = RallyStatus.Completed;
        }

        private void HandleEvent(RallyEditedEvent @event)
        {
            // The older edit event carries only the flag, so ServingTeam keeps its previous value.
            IsUserFlagged = @event.IsUserFlagged;
        }

        private void HandleEvent(RallyInsertedEvent insertedEvent)
        {
            // The older insert event sets no AfterActionId and no Status.
            ServingTeam = insertedEvent.Rally.ServingTeam;
            GamesetNumber = insertedEvent.GamesetNumber;
            IsUserFlagged = insertedEvent.IsUserFlagged;
        }

        protected override void Handle(GameActionCancelledAndDeletedEvent @event)
        {

            // Marks the rally deleted and cancelled together, so CloseRally's guard also rejects
            // it afterwards.
            Deleted = true;
            Status = RallyStatus.Cancelled;
        }

        private void HandleEvent(RallyAddedEvent @event)
        {
            ServingTeam = @event.ServingTeam;
            GamesetNumber = @event.GamesetNumber;
            Status = RallyStatus.Started;
        }

        private void HandleEvent(RallyEditedEventV2 @event)
        {
            ServingTeam = @event.ServingTeam;
            IsUserFlagged = @event.IsUserFlagged;
        }

        private void HandleEvent(RallyInsertedEventV2 @event)
        {
            ServingTeam = @event.ServingTeam;
            IsUserFlagged = @event.IsUserFlagged;
            GamesetNumber = @event.GamesetNumber;
            AfterActionId = @event.AfterActionId;
        }

        private void HandleEvent(RallyClosedEvent @event)
        {
            Status = RallyStatus.Completed;
        }
    }
}
