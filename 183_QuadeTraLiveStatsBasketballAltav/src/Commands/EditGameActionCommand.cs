/*
 * Base for edits to an existing action: it adds an optional review flag on top of the action id
 * held by GameActionCommand.
 */
using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.Commands
{
    [DataContract]
    public abstract class EditGameActionCommand : GameActionCommand
    {
        /// <summary>
        /// This is nullable and the only member here marked IsRequired = false, so it may be absent
        /// from a payload.
        /// </summary>
        [DataMember(IsRequired = false, Name = "isFlaggedForReview")]
        public bool? IsFlaggedForReview { get; }

        protected EditGameActionCommand(Guid commandId, Guid correlationId, string fixtureId, int gameActionId, bool? isFlaggedForReview) 
            : base(commandId, correlationId, fixtureId, gameActionId)
        {
            IsFlaggedForReview = isFlaggedForReview;
        }
    }
}
