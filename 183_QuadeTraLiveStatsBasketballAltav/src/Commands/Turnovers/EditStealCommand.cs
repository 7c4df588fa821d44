/*
 * Carries the new player for a steal edit, serialized as the required "playerId" member, while the
 * command, correlation, fixture and game action ids and review flag go to the base command.
 */
using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.Commands.Turnovers
{
    [DataContract]
    public class EditStealCommand : EditGameActionCommand
    {
        /// <summary>
        /// Getter-only, so the player id is fixed once the constructor sets it.
        /// </summary>
        [DataMember(IsRequired = true, Name = "playerId")]
        public int PlayerId { get; }

        public EditStealCommand(Guid commandId, Guid correlationId, string fixtureId, int gameActionId, int playerId, bool? isFlaggedForReview)
            : base(commandId, correlationId, fixtureId, gameActionId, isFlaggedForReview)
        {
            PlayerId = playerId;
        }
    }
}
