/*
 * Signals that the game started; it carries no data members of its own.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.AmericanFootball.Domain.Events.GameSetup
{
    [DataContract(Namespace = "AmericanFootball.Events")]
    public class GameStartedEvent : AmericanFootballEvent
    {
        public GameStartedEvent()
        {
        }
    }
}
