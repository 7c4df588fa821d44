/*
 * Replaces the game details of the setup with a new GameDetails model.
 */
using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Events.Setup
{
    [DataContract]
    public class GameDetailsUpdatedEvent : GameSetupUpdatedEvent
    {
        [DataMember(Name = "gameDetails")]
        public Models.GameDetails GameDetails { get; set; }

        public GameDetailsUpdatedEvent()
        {
        }

        /// <summary>
        /// isValidated goes to GameSetupUpdatedEvent; the details object is stored by reference,
        /// not copied.
        /// </summary>
        public GameDetailsUpdatedEvent(string fixtureId, DateTime utcEventTime, Models.GameDetails gameDetails, bool isValidated)
            : base(fixtureId, utcEventTime, isValidated)
        {
            GameDetails = gameDetails;
        }
    }
}
