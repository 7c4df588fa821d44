using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Commands.State
{
    /// <summary>
    /// Represents the request to cancel the delay the game.
    /// </summary>
    [DataContract]
    public class CancelGameDelayCommand : FootballCommandBase
    {
    }
}
