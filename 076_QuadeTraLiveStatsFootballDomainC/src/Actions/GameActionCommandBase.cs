/*
 * Abstract root for commands that target one existing action through a required gameActionId.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Commands.Actions
{
    [DataContract]
    public abstract class GameActionCommandBase : FootballCommandBase
    {
        [DataMember(IsRequired = true, Name = "gameActionId")]
        public int GameActionId { get; set; }
    }
}
