using QuadeTra.LiveStats.Football.Domain.Commands.Actions;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Commands.Clocks
{
    /// <summary>
    /// Represents a command to insert injury time
    /// </summary>
    [DataContract]
    public class InsertInjuryTimeCommand : InsertGameActionCommandBase<InjuryTimeAction>
    {
    }
}
