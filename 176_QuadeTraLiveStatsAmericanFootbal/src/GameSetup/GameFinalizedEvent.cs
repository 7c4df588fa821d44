/*
 * Signals that the game was finalized, with no data members; implementing IGameFinalizedEvent lets
 * it be handled through that shared interface.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.DataContracts.Events;

namespace QuadeTra.LiveStats.AmericanFootball.Domain.Events.GameSetup
{
    [DataContract(Namespace = "AmericanFootball.Events")]
    public class GameFinalizedEvent : AmericanFootballEvent, IGameFinalizedEvent
    {
        public GameFinalizedEvent()
        {
        }
    }
}
