using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Commands.Clocks
{
    /// <summary>
    /// Represents the request to start a game clock.
    /// </summary>
    [DataContract]
    public class StartClockCommand : ClockCommand
    {
    }
}
