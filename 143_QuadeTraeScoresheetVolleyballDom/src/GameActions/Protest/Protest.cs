using System;
using QuadeTra.eScoresheet.Volleyball.Domain.Events.GameActions.Protest;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.Containers;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameActions;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameActions.Protest;

namespace QuadeTra.eScoresheet.Volleyball.Domain.GameActions.Protest
{
    /// <summary>
    /// A callout by a coach that they disagree with a rally end decision.
    /// </summary>
    public class Protest : GameActionAggregate
    {
        public override ActionType ActionType => ActionType.Protest;

        /// <summary>
        /// Protests attach to a rally by id; no rally state is changed here.
        /// </summary>
        public Guid ProtestedActionId { get; private set; }       // AggregateId of the Rally being protested

        public ProtestContainer ProtestContainer { get; private set; }

        public Protest(string fixtureId, Guid id)
            : base(fixtureId, id)
        {
            // The add event must come first in a stream, since the other handlers write into the
            // container it creates.
            EventDispatcher.Register<ProtestAddedEvent>(this, HandleEvent);
            EventDispatcher.Register<ProtestCallerSetEvent>(this, HandleEvent);
            EventDispatcher.Register<ProtestOutcomeSetEvent>(this, HandleEvent);
            EventDispatcher.Register<ProtestEditedEvent>(this, HandleEvent);
        }

        public static Protest AddProtest(string fixtureId, int gamesetNumber,
                                         Guid protestedActionId, TeamId? protestCallerTeamId)
        {
            var aggregate = new Protest(fixtureId, Guid.NewGuid());
            aggregate.PublishEvent(new ProtestAddedEvent(gamesetNumber, protestedActionId, protestCallerTeamId));
            return aggregate;
        }

        /// <summary>
        /// The coach has informed the scorer which side is making the callout. The scorer uses this
        /// to identify whether the coach is allowed a challenge or conference.
        /// </summary>
        public void SetProtestCaller(TeamId protestCallerTeamId)
        {
            // this may be called multiple times whilst the protest callout form is open in case the users start typing different info in the columns 
            if (ProtestContainer.ProtestCallerTeamId == protestCallerTeamId) return;

            PublishEvent(new ProtestCallerSetEvent(protestCallerTeamId));
        }
        
        public void SetProtestOutcome(ProtestOutcome protestOutcome)
        {
            // this may be called multiple times whilst the protest callout form is open in case the users start typing different info in the columns 
            if (ProtestContainer.ProtestOutcome == protestOutcome) return;

            PublishEvent(new ProtestOutcomeSetEvent(protestOutcome));
        }

        public void EditProtest(ProtestContainer protest, bool isUserFlagged)
        {
            // isUserFlagged alone does not count as a change, so a flag-only edit publishes no
            // event.
            if (ProtestContainer.ProtestCallerTeamId == protest.ProtestCallerTeamId &&
                ProtestContainer.ProtestOutcome == protest.ProtestOutcome)
            {
                return;
            }

            PublishEvent(new ProtestEditedEvent(protest, isUserFlagged));
        }

        private void HandleEvent(ProtestAddedEvent @event)
        {
            GamesetNumber = @event.GamesetNumber;
            ProtestedActionId = @event.ProtestedActionId;
            ProtestContainer = new ProtestContainer { ProtestCallerTeamId = @event.ProtestCallerTeamId };
        }

        private void HandleEvent(ProtestCallerSetEvent @event)
        {
            ProtestContainer.ProtestCallerTeamId = @event.ProtestCallerTeamId;
        }

        private void HandleEvent(ProtestOutcomeSetEvent @event)
        {
            ProtestContainer.ProtestOutcome = @event.ProtestOutcome;
        }

        private void HandleEvent(ProtestEditedEvent @event)
        {
            // The whole container is replaced by the edited one rather than merged field by field.
            ProtestContainer = @event.Protest;
        }
    }
}
