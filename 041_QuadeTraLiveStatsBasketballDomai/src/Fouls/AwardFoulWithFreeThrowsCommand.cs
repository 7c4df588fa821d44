/*
 * Sets how many free throws a registered foul awards, addressing the foul by its id.
 */
using System;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Core.DataContracts.Commands;

namespace QuadeTra.LiveStats.Basketball.Domain.Commands.Fouls;

[DataContract]
public sealed class AwardFoulWithFreeThrowsCommand : FibaCommand
{
    public AwardFoulWithFreeThrowsCommand()
    {
    }

    public AwardFoulWithFreeThrowsCommand(
        Guid commandId,
        Guid correlationId,
        string fixtureId,
        int foulId,
        AwardedFreeThrows? freeThrowCount)
        : base(commandId, correlationId, fixtureId)
    {
        FoulId = foulId;
        FreeThrowCount = freeThrowCount;
    }

    [DataMember(IsRequired = true, Name = "foulId")]
    public int FoulId { get; set; }
    /// <summary>
    /// Nullable yet required, so freeThrowCount must appear in the payload but may be null. When it
    /// has a value, One to Three are counts and OneAndOne is the separate value 4.
    /// </summary>
    [DataMember(IsRequired = true, Name = "freeThrowCount")]
    public AwardedFreeThrows? FreeThrowCount { get; set; }
}
