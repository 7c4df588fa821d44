/*
 * Base for commands that edit an existing game action, found by GameActionId, and adds an optional
 * review flag.
 */
using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Domain.Commands;

[DataContract]
public class EditGameActionCommand : GameActionCommand
{
    public EditGameActionCommand()
    {
    }

    public EditGameActionCommand(Guid commandId, Guid correlationId, string fixtureId, int gameActionId, bool? isFlaggedForReview) :
        base(commandId, correlationId, fixtureId, gameActionId)
    {
        // IsFlaggedForReview is inherited; a null argument stays null rather than becoming false.
        IsFlaggedForReview = isFlaggedForReview;
    }
}
