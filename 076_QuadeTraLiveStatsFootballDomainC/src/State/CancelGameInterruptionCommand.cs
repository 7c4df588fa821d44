using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Commands.State
{
    /// <summary>
    /// Represents the request to cancel the interruption of the game.
    /// </summary>
    [DataContract]
    public class CancelGameInterruptionCommand : FootballCommandBase
    {
    }
}
