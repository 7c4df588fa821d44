using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Commands.State
{
    /// <summary>
    /// Represents the request to setup the next phase of the game.
    /// </summary>
    [DataContract]
    public class SetupNextPhaseCommand : FootballCommandBase
    {
    }
}
