/*
 * Signals that the game finished; it carries no data members of its own.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.AmericanFootball.Domain.Events.GameSetup
{
    [DataContract(Namespace = "AmericanFootball.Events")]
    public class GameFinishedEvent : AmericanFootballEvent
    {
        public GameFinishedEvent()
        {
        }
    }
}
