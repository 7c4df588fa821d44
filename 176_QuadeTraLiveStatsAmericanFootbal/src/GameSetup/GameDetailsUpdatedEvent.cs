/*
 * Wraps a GameDetails value in a serializable event under the wire name "gameDetails"; the
 * parameterless constructor supplies an empty GameDetails so the property does not start null.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;

namespace QuadeTra.LiveStats.AmericanFootball.Domain.Events.GameSetup
{
    /// <summary>
    /// This contract sets no Namespace, so its contract namespace follows the CLR namespace and
    /// changes if the class moves.
    /// </summary>
    [DataContract]
    public class GameDetailsUpdatedEvent : AmericanFootballEvent
    {
        [DataMember(Name = "gameDetails")]
        public GameDetails GameDetails { get; set; }

        public GameDetailsUpdatedEvent()
        {
            GameDetails = new GameDetails();
        }

        public GameDetailsUpdatedEvent(GameDetails gameDetails)
        {
            GameDetails = gameDetails;
        }
    }
}
