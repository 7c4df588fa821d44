/*
 * Edit command that carries an action payload of type TAction beside the inherited id and review
 * flag.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Commands.Actions
{
    [DataContract]
    public class EditGameActionCommandBase<TAction> : EditGameActionCommandBase, IActionCommand<TAction>
        where TAction : GameAction
    {
        /// <summary>
        /// Starts null through null!; it is required, so the serializer rejects a payload without
        /// gameAction.
        /// </summary>
        [DataMember(Name = "gameAction", IsRequired = true)]
        public TAction GameAction { get; set; } = null!;
    }
}
