/*
 * Abstract base for edits to an existing game action. It adds a nullable review flag to the
 * required action id that GameActionCommand already holds, and the constructor passes that flag
 * through unchanged, null included.
 */
using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Domain.Commands;

[DataContract]
public abstract class EditGameActionCommand : GameActionCommand
{
    [DataMember(Name = "isFlaggedForReview")]
    public bool? IsFlaggedForReview { get; set; }

    protected EditGameActionCommand()
    {
    }

    protected EditGameActionCommand(Guid commandId,
        Guid correlationId,
        string fixtureId,
        int gameActionId,
        bool? isFlaggedForReview) : base(commandId, correlationId, fixtureId, gameActionId)
    {
        IsFlaggedForReview = isFlaggedForReview;
    }
}
