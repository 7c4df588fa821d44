/*
 * Rewrites all editable details of an existing foul action in one command: clock time, court
 * location, team, committing person and role, foul type, free throws awarded, the fouled player
 * and the compensated flag. Through EditGameActionCommand the foul is addressed by game action id,
 * and the command can also carry the review flag.
 */
using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Domain.Commands.Fouls;

[DataContract]
public sealed class EditFoulCommand : EditGameActionCommand
{
    public EditFoulCommand()
    {
    }

    /// <summary>
    /// isCompensated defaults to false, so callers that omit it send false. InsertFoulCommand
    /// instead defaults the same argument to null.
    /// </summary>
    public EditFoulCommand(Guid commandId, Guid correlationId, string fixtureId, int gameActionId, ClockTime clockTime,
        CourtLocationInfo location, TeamId teamId, long? personId, PersonRole? personRole, ActionSubtype foulType,
        AwardedFreeThrows freeThrowCount, long? foulOnPlayerId, bool? isFlaggedForReview, bool isCompensated = false)
        : base(commandId, correlationId, fixtureId, gameActionId, isFlaggedForReview)
    {
        ClockTime = clockTime;
        Location = location;
        TeamId = teamId;
        PersonId = personId;
        PersonRole = personRole;
        FoulType = foulType;
        FreeThrowCount = freeThrowCount;
        FoulOnPlayerId = foulOnPlayerId;
        IsCompensated = isCompensated;
    }

    /// <summary>
    /// clockTime and location may be missing from a payload. The person, role, type, free throw and
    /// fouled-player keys must be present, although several of them may be null.
    /// </summary>
    [DataMember(IsRequired = false, Name = "clockTime")]
    public ClockTime ClockTime { get; set; }

    [DataMember(IsRequired = false, Name = "location")]
    public CourtLocationInfo Location { get; set; }

    [DataMember(IsRequired = true, Name = "teamId")]
    public TeamId TeamId { get; set; }

    /// <summary>
    /// Required but nullable, so a foul with no committing person is sent as an explicit null here
    /// and in personRole.
    /// </summary>
    [DataMember(IsRequired = true, Name = "personId")]
    public long? PersonId { get; set; }

    [DataMember(IsRequired = true, Name = "personRole")]
    public PersonRole? PersonRole { get; set; }

    [DataMember(IsRequired = true, Name = "foulType")]
    public ActionSubtype FoulType { get; set; }

    /// <summary>
    /// Not nullable here, unlike in AwardFoulWithFreeThrowsCommand, so no free throws is expressed
    /// as AwardedFreeThrows.None.
    /// </summary>
    [DataMember(IsRequired = true, Name = "freeThrowCount")]
    public AwardedFreeThrows FreeThrowCount { get; set; }

    [DataMember(IsRequired = true, Name = "foulOnPlayerId")]
    public long? FoulOnPlayerId { get; set; }

    /// <summary>
    /// Optional on the wire; when it is missing, the flag reads as false.
    /// </summary>
    [DataMember(IsRequired = false, Name = "isCompensated")]
    public bool IsCompensated { get; set; }
}
