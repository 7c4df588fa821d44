/*
 * Signals that game setup is finished; it carries no data members of its own.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.AmericanFootball.Domain.Events.GameSetup
{
    [DataContract(Namespace = "AmericanFootball.Events")]
    public class GameSetupFinishedEvent : AmericanFootballEvent
    {
        public GameSetupFinishedEvent() { }
    }
}
