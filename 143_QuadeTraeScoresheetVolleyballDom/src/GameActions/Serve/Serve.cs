/*
 * Event-sourced aggregate for one serve within a rally. AddServe creates the aggregate and
 * publishes a served event, and EditServe publishes an edited event. State changes only in the
 * registered handlers, so replaying the stored events rebuilds the same values. The edit handler
 * leaves RallyId untouched, so a serve stays tied to the rally it was created in.
 */
using System;
using QuadeTra.eScoresheet.Volleyball.Domain.Events.GameActions.Serve;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameActions;

namespace QuadeTra.eScoresheet.Volleyball.Domain.GameActions.Serve
{
    public sealed class Serve : DisableableGameActionAggregate, IRallyAction
    {
        public override ActionType ActionType => ActionType.Serve;
        public long ServerId { get; set; }
        public int ServingPosition { get; set; }
        public Guid RallyId { get; set; }

        public Serve(string fixtureId, Guid id) : base(fixtureId, id)
        {
            EventDispatcher.Register<BallServedEvent>(this, HandleEvent);
            EventDispatcher.Register<ServeEditedEvent>(this, HandleEvent);
        }

        public static Serve AddServe(string fixtureId, Guid rallyId, long serverId, int serverPosition)
        {
            var serve = new Serve(fixtureId, Guid.NewGuid());
            serve.PublishEvent(new BallServedEvent(rallyId, serverId, serverPosition));

            return serve;
        }

        public void EditServe(long serverId, int serverPosition)
        {
            // Publishing nothing when both values already match keeps redundant edit events out of
            // the stream.
            if (ServerId == serverId && ServingPosition == serverPosition)
            {
                return;
            }
            PublishEvent(new ServeEditedEvent(serverId, serverPosition));
        }

        private void HandleEvent(BallServedEvent @event)
        {
            RallyId = @event.RallyId;
            ServerId = @event.ServerId;
            ServingPosition = @event.ServerPosition;
        }

        private void HandleEvent(ServeEditedEvent @event)
        {
            ServerId = @event.ServerId;
            ServingPosition = @event.ServerPosition;
        }
    }
}
