/*
 * Records a change of court sides as an event-sourced game action that holds which team is on the
 * left. Each of the two factory methods creates an aggregate with a fresh id and publishes one
 * event. The handlers registered in the constructor copy that event's TeamOnLeft into state.
 * Adding appends a switch. Inserting also carries the action it follows, the set number and a user
 * flag.
 */
using System;
using QuadeTra.eScoresheet.Volleyball.Domain.Events.GameActions.CourtSwitch;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameActions;
using ActionType = QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameActions.ActionType;

namespace QuadeTra.eScoresheet.Volleyball.Domain.GameActions.CourtSwitch
{
    public sealed class CourtSwitch : GameActionAggregate
    {
        public override ActionType ActionType => ActionType.CourtSwitch;

        public TeamId TeamOnLeft { get; set; }

        public CourtSwitch(string fixtureId, Guid id) : base(fixtureId, id)
        {
            EventDispatcher.Register<CourtSwitchAddedEvent>(this, HandleEvent);
            EventDispatcher.Register<CourtSwitchInsertedEvent>(this, HandleEvent);
        }

        public static CourtSwitch AddCourtSwitch(string fixtureId, TeamId teamOnLeft)
        {
            var courtSwitch = new CourtSwitch(fixtureId, Guid.NewGuid());
            courtSwitch.PublishEvent(new CourtSwitchAddedEvent(teamOnLeft));
            return courtSwitch;
        }

        /// <summary>
        /// Unlike AddCourtSwitch, the inserted event places the switch after an existing action,
        /// given by afterActionId, within the given set.
        /// </summary>
        public static CourtSwitch InsertCourtSwitch(string fixtureId, TeamId teamOnLeft, Guid afterActionId, int gamesetNumber, bool isUserFlagged)
        {
            var courtSwitch = new CourtSwitch(fixtureId, Guid.NewGuid());
            courtSwitch.PublishEvent(new CourtSwitchInsertedEvent(teamOnLeft, afterActionId, gamesetNumber, isUserFlagged));
            return courtSwitch;
        }

        private void HandleEvent(CourtSwitchAddedEvent @event)
        {
            TeamOnLeft = @event.TeamOnLeft;
        }
        
        private void HandleEvent(CourtSwitchInsertedEvent @event)
        {
            TeamOnLeft = @event.TeamOnLeft;
        }
    }
}
