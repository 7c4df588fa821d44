/*
 * Abstract base for the confirm, hold, resume, taken and VAR update commands.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Commands.Actions
{
    [DataContract]
    public abstract class UpdateGameActionCommandBase : GameActionCommandBase
    {
    }
}
