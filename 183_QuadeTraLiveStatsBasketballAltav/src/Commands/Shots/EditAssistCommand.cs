/*
 * Carries the new player for an assist edit, serialized as the required "playerId" member, while
 * the command, correlation, fixture and game action ids and review flag go to the base command.
 */
using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.Commands.Shots
{
    [DataContract]
    public class EditAssistCommand : EditGameActionCommand
    {
        /// <summary>
        /// Getter-only, so the player id is fixed once the constructor sets it.
        /// </summary>
        [DataMember(IsRequired = true, Name = "playerId")]
        public int PlayerId { get; }

        public EditAssistCommand(Guid commandId, Guid correlationId, string fixtureId, int gameActionId, int playerId, bool? isFlaggedForReview)
            : base(commandId, correlationId, fixtureId, gameActionId, isFlaggedForReview)
        {
            PlayerId = playerId;
        }
    }
}
