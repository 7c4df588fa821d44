using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Events.Phases
{
    /// <summary>Event triggered when the game is finished.</summary>
    [DataContract]
    public sealed class GameFinishedEvent : PhaseActionEvent
    {
    }
}
