/*
 * Carries a count of flagged actions when post-game edits are confirmed. The count is optional on
 * the wire, and the only constructor is the full one.
 */
using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Domain.Commands;

[DataContract]
public class ConfirmPostGameEditsCommand : AltavelCommand
{
    [DataMember(Name = "flaggedActionsCount")]
    public int FlaggedActionsCount { get; set; }

    public ConfirmPostGameEditsCommand(Guid commandId,
        Guid correlationId,
        string fixtureId,
        int flaggedActionsCount) : base(commandId, correlationId, fixtureId)
    {
        FlaggedActionsCount = flaggedActionsCount;
    }
}
