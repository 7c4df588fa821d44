/*
 * Signals that the end of the game was confirmed; it has no data members.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.AmericanFootball.Domain.Events.GameSetup
{
    [DataContract(Namespace = "AmericanFootball.Events")]
    public class GameEndConfirmedEvent : AmericanFootballEvent
    {
        public GameEndConfirmedEvent() { }
    }
}
