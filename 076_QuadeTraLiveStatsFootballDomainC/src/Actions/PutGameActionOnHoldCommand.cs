using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Commands.Actions
{
    /// <summary>
    /// Represents a game acion hold command.  While action is on hold, no actions can be registered
    /// except when clearing the hold. 
    /// </summary>
    [DataContract]
    public class PutGameActionOnHoldCommand : UpdateGameActionCommandBase
    {
    }
}
