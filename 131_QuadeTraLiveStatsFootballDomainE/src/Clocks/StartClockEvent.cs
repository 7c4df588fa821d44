/*
 * Marks the game clock starting and adds nothing to InGameEvent's times.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Events.Clocks
{
    [DataContract]
    public class StartClockEvent : InGameEvent
    {
    }
}
