using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Commands.Clocks
{
    /// <summary>
    /// Represents the request to stop a game clock.
    /// </summary>
    [DataContract]
    public class StopClockCommand : ClockCommand
    {
    }
}
