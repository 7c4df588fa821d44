using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Commands.State
{
    /// <summary>
    /// Represents the request to finalize the game
    /// </summary>
    [DataContract]
    public class FinalizeGameCommand : FootballCommandBase
    {
    }
}
