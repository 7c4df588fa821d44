using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Events.Phases
{
    /// <summary>Event triggered when the game starts.</summary>
    [DataContract]
    public sealed class GameStartedEvent : GameActionRegistrationEvent
    {
        /// <summary>Gets or sets the team that registered the game start.</summary>
        /// <value>The team id.</value>
        [Obsolete("Should come from kick off team chosen event", true)]
        [DataMember(Name = "teamId")]
        public TeamId? TeamId { get; set; }

        /// <summary>Initializes a new instance of the <see cref="GameStartedEvent"/> class.</summary>
        public GameStartedEvent()
        {
        }

        /// <summary>Initializes a new instance of the <see cref="GameStartedEvent"/> class.</summary>
        /// <param name="fixtureId">The fixture identifier.</param>
        /// <param name="utcEventTime">The UTC event time.</param>
        /// <param name="actualTimeUtc">The actual time UTC.</param>
        /// <param name="gameTime">The game time.</param>
        /// <param name="gameActionId">The game action identifier.</param>
        public GameStartedEvent(string fixtureId, DateTime utcEventTime, DateTime actualTimeUtc, GameTime gameTime, int gameActionId) : base(fixtureId, utcEventTime, gameActionId, gameTime, actualTimeUtc)
        {
        }
    }
}
