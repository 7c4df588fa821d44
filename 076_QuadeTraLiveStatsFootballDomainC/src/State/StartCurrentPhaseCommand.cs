using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Commands.State
{
    /// <summary>
    /// Represents the request to start the current phase of the game.
    /// </summary>
    [DataContract]
    public class StartCurrentPhaseCommand : FootballCommandBase
    {
    }
}
