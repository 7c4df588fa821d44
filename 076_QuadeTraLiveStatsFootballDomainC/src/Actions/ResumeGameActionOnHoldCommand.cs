using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Commands.Actions
{
    /// <summary>
    /// Represents a hold game action clear command.
    /// </summary>
    [DataContract]
    public class ResumeGameActionOnHoldCommand : UpdateGameActionCommandBase
    {
    }
}
