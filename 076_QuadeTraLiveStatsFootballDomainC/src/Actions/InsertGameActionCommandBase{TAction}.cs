/*
 * Insert command whose required gameAction payload is of type TAction, for example
 * InjuryTimeAction in InsertInjuryTimeCommand.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Commands.Actions
{
    [DataContract]
    public class InsertGameActionCommandBase<TAction> : InsertGameActionCommandBase, IActionCommand<TAction>
        where TAction : GameAction
    {
        [DataMember(IsRequired = true, Name = "gameAction")]
        public TAction GameAction { get; set; } = null!;
    }
}
