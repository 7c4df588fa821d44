/*
 * Event carrying replaced game details.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.IceHockey.Domain.Shared;

namespace QuadeTra.LiveStats.IceHockey.Domain.Events.GameSetups
{
    [DataContract(
        Namespace = "IceHockey.Events"
    )]
    public class GameDetailsUpdatedEvent : IceHockeyEvent
    {
        public GameDetailsUpdatedEvent()
        {
        }

        /// <summary>
        /// The reference is stored as given. Null is accepted and yields an event with no details.
        /// </summary>
        public GameDetailsUpdatedEvent(GameDetails gameDetails)
        {
            GameDetails = gameDetails;
        }

        [DataMember(Name = "gameDetails")] public GameDetails GameDetails { get; set; }
    }
}
