/*
 * Event-sourced aggregate holding both teams' starting lineups for one gameset. A static factory
 * creates it with an added event, and later set or edit calls publish events whose handlers
 * replace the stored container. State is only assigned in those handlers, so replay yields the
 * same result. The added event's handler records just the gameset number, so the container stays
 * the one made in the constructor until a set or edited event arrives.
 */
using System;
using System.Linq;
using QuadeTra.eScoresheet.Volleyball.Domain.Events.GameActions.StartingLineups;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.Containers;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameActions;

namespace QuadeTra.eScoresheet.Volleyball.Domain.GameActions.StartingLineups
{
    public class StartingLineups : GameActionAggregate
    {
        private StartingLineupContainer StartingLineupContainer { get; set; }

        public override ActionType ActionType => ActionType.Lineup;

        public StartingLineups(string fixtureId, Guid id)
            : base(fixtureId, id)
        {
            EventDispatcher.Register<StartingLineupsAddedEvent>(this, HandleEvent);
            EventDispatcher.Register<StartingLineupsSetEvent>(this, HandleEvent);
            EventDispatcher.Register<StartingLineupsEditedEvent>(this, HandleEvent);

            // Starting with a container rather than null lets EditLineupsAction read its lineups
            // before any set or edited event has been applied.
            StartingLineupContainer = new StartingLineupContainer();
        }

        public static StartingLineups AddStartingLineups(string fixtureId, int setNumber, StartingLineupContainer startingLineup)
        {
            var startingLineupId = Guid.NewGuid();
            var startingLineups = new StartingLineups(fixtureId, startingLineupId);
            startingLineups.PublishEvent(new StartingLineupsAddedEvent(setNumber, startingLineup));

            return startingLineups;
        }

        public void SetStartingLineups(StartingLineupContainer startingLineupContainer)
        {
            PublishEvent(new StartingLineupsSetEvent(startingLineupContainer));
        }

        public void EditLineupsAction(StartingLineupContainer startingLineup, bool isUserFlagged)
        {
            // Lineups are compared element by element in order, so the same players in a different
            // order count as a change and publish an edited event.
            if (StartingLineupContainer.TeamOneLineup.SequenceEqual(startingLineup.TeamOneLineup) &&
                StartingLineupContainer.TeamTwoLineup.SequenceEqual(startingLineup.TeamTwoLineup) &&
                IsUserFlagged == isUserFlagged)
            {
                return;
            }

            PublishEvent(new StartingLineupsEditedEvent(startingLineup, isUserFlagged));
        }

        private void HandleEvent(StartingLineupsAddedEvent @event)
        {
            GamesetNumber = @event.GamesetNumber;
        }

        private void HandleEvent(StartingLineupsSetEvent @event)
        {
            StartingLineupContainer = @event.StartingLineup;
        }

        private void HandleEvent(StartingLineupsEditedEvent @event)
        {
            StartingLineupContainer = @event.StartingLineup;
            IsUserFlagged = @event.IsUserFlagged;
        }
    }
}
