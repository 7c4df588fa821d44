/*
 * Names the player on whom the foul in an existing game action was committed; the action id and
 * the optional review flag go to the base edit command, and the player id is a required,
 * non-nullable member.
 */
using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.Commands.Fouls
{
    [DataContract]
    public class EditFoulOnCommand : EditGameActionCommand
    {
        [DataMember(IsRequired = true, Name = "playerId")]
        public int PlayerId { get; }

        public EditFoulOnCommand(Guid commandId, Guid correlationId, string fixtureId, int gameActionId, int playerId, bool? isFlaggedForReview) : base(commandId, correlationId, fixtureId, gameActionId, isFlaggedForReview)
        {
            PlayerId = playerId;
        }
    }
}
