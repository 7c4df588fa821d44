/*
 * Abstract base for commands that edit an existing action by its inherited id.
 */
using QuadeTra.LiveStats.Football.Domain.Events.Phases;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Commands.Actions
{
    [DataContract]
    public abstract class EditGameActionCommandBase : GameActionCommandBase
    {
        /// <summary>
        /// Nullable, so an omitted flag stays null instead of becoming false.
        /// </summary>
        [DataMember(IsRequired = false, Name = "isFlaggedForReview")]
        public bool? IsFlaggedForReview { get; set; }
    }
}
