/*
 * Inserts a foul at a position relative to an existing action, carrying the same foul details as
 * EditFoulCommand except clock time. It has no ClockTime of its own; its timing is given by the
 * inherited InsertTime.
 */
using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Domain.Commands.Fouls;

[DataContract]
public sealed class InsertFoulCommand : InsertGameActionCommand
{
    public InsertFoulCommand()
    {
    }

    /// <summary>
    /// isCompensated defaults to null, so a caller that omits it sends no compensated value at all
    /// rather than false.
    /// </summary>
    public InsertFoulCommand(Guid commandId, Guid correlationId, string fixtureId,
        GameActionRelativePosition position, InsertTime insertTime, CourtLocationInfo location, TeamId teamId,
        long? personId, PersonRole? personRole, ActionSubtype foulType, AwardedFreeThrows freeThrowCount,
        long? foulOnPlayerId, bool? isCompensated = null) : base(commandId, correlationId, fixtureId, position, insertTime)
    {
        TeamId = teamId;
        PersonId = personId;
        PersonRole = personRole;
        FoulType = foulType;
        Location = location;
        FreeThrowCount = freeThrowCount;
        FoulOnPlayerId = foulOnPlayerId;
        IsCompensated = isCompensated;
    }

    /// <summary>
    /// Optional on the wire, so a payload without location leaves Location null.
    /// </summary>
    [DataMember(IsRequired = false, Name = "location")]
    public CourtLocationInfo Location { get; set; }

    [DataMember(IsRequired = true, Name = "teamId")]
    public TeamId TeamId { get; set; }

    /// <summary>
    /// personId and personRole are required keys but nullable, so a foul can be inserted without a
    /// committing person by passing nulls.
    /// </summary>
    [DataMember(IsRequired = true, Name = "personId")]
    public long? PersonId { get; set; }

    [DataMember(IsRequired = true, Name = "personRole")]
    public PersonRole? PersonRole { get; set; }

    [DataMember(IsRequired = true, Name = "foulType")]
    public ActionSubtype FoulType { get; set; }

    [DataMember(IsRequired = true, Name = "freeThrowCount")]
    public AwardedFreeThrows FreeThrowCount { get; set; }

    [DataMember(IsRequired = true, Name = "foulOnPlayerId")]
    public long? FoulOnPlayerId { get; set; }

    /// <summary>
    /// Has three states: null when not given, otherwise true or false. EditFoulCommand's flag, by
    /// contrast, is a plain bool.
    /// </summary>
    [DataMember(IsRequired = false, Name = "isCompensated")]
    public bool? IsCompensated { get; set; }
}
