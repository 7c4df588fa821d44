using System;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.DataContracts.Events;
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Football.Domain.Clocks;
using QuadeTra.LiveStats.Football.Domain.Events;
using QuadeTra.LiveStats.Football.Domain.State;
using Event = QuadeTra.LiveStats.Football.Domain.Events.Event;
using GameTime = QuadeTra.LiveStats.Football.Domain.Clocks.GameTime;

namespace QuadeTra.LiveStats.Football.Domain.Actions
{
    /// <summary>
    /// Base for every logged action. GameTime is required at construction and identifies the phase
    /// the action belongs to.
    /// </summary>
    internal abstract class GameAction : EntityBase<int>
    {
        // Deleted possessions don't readily have a team.
        public abstract Team Team { get; }

        public GameTime GameTime { get; set; }

        protected GameAction(int id, GameTime gameTime)
            : base(id)
        {
            // OccuredInPhase still null-checks GameTime because the public setter can later clear
            // it.
            Guard.ArgumentNotNull(gameTime, nameof(gameTime));

            GameTime = gameTime;
        }

        // At the moment specialisations are few so we can implement them all here. If we had more of them we could
        // look at having GameAction define the type and delegate detailed behaviours to specialisations that define
        // that type (a la Entity Framework discriminator).
        public virtual bool RestoresDeadBallPossession => false;

        public bool IsFlagged { get; set; }

        protected TGameActionDeletedEvent CreateDeleteEvent<TGameActionDeletedEvent>(string fixtureId, DateTime deletedTimeUtc)
        where TGameActionDeletedEvent : GameActionDeletedEvent,
        new()
        {
            var deleteEvent = new TGameActionDeletedEvent();
            // UtcEventTime is when the event was raised; DeletedTimeUtc is the caller-supplied
            // time of deletion. The two are kept separate.
            deleteEvent.UtcEventTime = DateTime.UtcNow;
            deleteEvent.FixtureId = fixtureId;
            deleteEvent.GameActionId = Id;
            deleteEvent.DeletedTimeUtc = deletedTimeUtc;
            return deleteEvent;
        }

        public bool OccuredInPhase(Phase phase)
        {
            // Returns false if GameTime or its period is null.
            return GameTime?.Period?.Id == phase;
        }

        public abstract Event CreateDeleteEvent(string fixtureId, DateTime deletedTimeUtc);
    }

    public class GameActionRelativePosition
    {
        public int GameActionId { get; set; }
        public RelativeOrder Order { get; set; }

        public GameActionRelativePosition(int gameActionId, RelativeOrder order)
        {
            GameActionId = gameActionId;
            Order = order;
        }
    }

    /// <summary>
    /// Used to track the actual balls taken state without requiring explicit taken type that we know nothing about yet
    /// </summary>
    internal class TakenDetails
    {
        public Location BallLandingLocation { get; set; }
        public GameTime TakenGameTime { get; set; }
    }
}
