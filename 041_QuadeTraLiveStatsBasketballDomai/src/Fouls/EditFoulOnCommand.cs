/*
 * Changes which player an existing foul was committed on, addressing the foul by game action id.
 * PlayerId is a non-nullable long, so this command always names a player.
 */
using System;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Core.DataContracts.Commands;

namespace QuadeTra.LiveStats.Basketball.Domain.Commands.Fouls;

[DataContract]
public class EditFoulOnCommand : EditGameActionCommand
{
    public EditFoulOnCommand()
    {
    }

    public EditFoulOnCommand(Guid commandId, Guid correlationId, string fixtureId, int gameActionId, long playerId,
        bool? isFlaggedForReview) : base(commandId, correlationId, fixtureId, gameActionId, isFlaggedForReview)
    {
        PlayerId = playerId;
    }

    [DataMember(IsRequired = true, Name = "playerId")]
    public long PlayerId { get; set; }
}
