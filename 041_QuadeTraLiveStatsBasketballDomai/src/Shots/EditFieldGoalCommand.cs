/*
 * Edits a recorded field goal, named by its game action id, replacing its shot details and the
 * related assist, block and rebound. The action id and review flag go to the edit base, and the
 * field-goal data is kept here. Each of the three constructors fills a different subset of the
 * properties, so properties a constructor skips keep their type's default.
 */
using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Domain.Commands.Shots;

[DataContract]
public sealed class EditFieldGoalCommand : EditGameActionCommand
{
    public EditFieldGoalCommand() {}

    /// <summary>
    /// Sets only what the base edit command takes. Every field-goal property, including the
    /// required ClockTime, Location, TeamId and ShotType, keeps its type's default unless it is
    /// assigned afterwards.
    /// </summary>
    public EditFieldGoalCommand(Guid commandId, Guid correlationId, string fixtureId, int gameActionId,
        bool? isFlaggedForReview): base(commandId, correlationId, fixtureId, gameActionId, isFlaggedForReview)
    {}

    /// <summary>
    /// Matches the next constructor except that ClockTime is not set and keeps its default.
    /// IsDeadBallRebound is set by neither overload.
    /// </summary>
    public EditFieldGoalCommand(
        Guid commandId, 
        Guid correlationId,
        string fixtureId,
        int gameActionId,
        bool? isFlaggedForReview,
        CourtLocationInfo location,
        TeamId teamId,
        long? playerId,
        bool succeeded,
        ShotType shotType,
        bool isFastBreak,
        long? assistPlayerId,
        long? blockPlayerId,
        ClockTime reboundTime,
        TeamId reboundTeamId,
        long? reboundPlayerId)
        : base(commandId, correlationId, fixtureId, gameActionId, isFlaggedForReview)
    {
        Location = location;
        TeamId = teamId;
        PlayerId = playerId;
        Succeeded = succeeded;
        ShotType = shotType;
        IsFastBreak = isFastBreak;
        AssistPlayerId = assistPlayerId;
        BlockPlayerId = blockPlayerId;
        ReboundTime = reboundTime;
        ReboundTeamId = reboundTeamId;
        ReboundPlayerId = reboundPlayerId;
    }

    /// <summary>
    /// Here isFlaggedForReview comes last instead of fifth, so callers of the two long overloads
    /// must keep track of which argument order they are using.
    /// </summary>
    public EditFieldGoalCommand(Guid commandId, Guid correlationId, string fixtureId, int gameActionId, 
        ClockTime clockTime, CourtLocationInfo location, TeamId teamId,
        long? playerId, bool succeeded, ShotType shotType, bool isFastBreak, long? assistPlayerId, long? blockPlayerId, ClockTime reboundTime, TeamId reboundTeamId, long? reboundPlayerId, bool? isFlaggedForReview)
        : base(commandId, correlationId, fixtureId, gameActionId, isFlaggedForReview)
    {
        ClockTime = clockTime;
        Location = location;
        TeamId = teamId;
        PlayerId = playerId;
        Succeeded = succeeded;
        ShotType = shotType;
        IsFastBreak = isFastBreak;
        AssistPlayerId = assistPlayerId;
        BlockPlayerId = blockPlayerId;
        ReboundTime = reboundTime;
        ReboundTeamId = reboundTeamId;
        ReboundPlayerId = reboundPlayerId;
    }

    [DataMember(IsRequired = true, Name = "clockTime")]
    public ClockTime ClockTime { get; set; }

    [DataMember(IsRequired = true, Name = "playerId")]
    public long? PlayerId { get; set; }

    [DataMember(IsRequired = true, Name = "succeeded")]
    public bool Succeeded { get; set; }

    /// <summary>
    /// Unlike the other shot fields, this flag is optional on the wire. If it is absent it reads
    /// back as false.
    /// </summary>
    [DataMember(IsRequired = false, Name = "isFastBreak")]
    public bool IsFastBreak { get; set; }

    [DataMember(IsRequired = true, Name = "location")]
    public CourtLocationInfo Location { get; set; }

    [DataMember(IsRequired = true, Name = "teamId")]
    public TeamId TeamId { get; set; }

    [DataMember(IsRequired = true, Name = "shotType")]
    public ShotType ShotType { get; set; }

    /// <summary>
    /// These optional members are left out of the payload while they hold their default value,
    /// which is null for the nullable ids. A missing value therefore reads back as null.
    /// </summary>
    [DataMember(IsRequired = false, Name = "assistPlayerId", EmitDefaultValue = false)]
    public long? AssistPlayerId { get; set; }

    [DataMember(IsRequired = false, Name = "blockPlayerId", EmitDefaultValue = false)]
    public long? BlockPlayerId { get; set; }

    [DataMember(IsRequired = false, Name = "reboundTime", EmitDefaultValue = false)]
    public ClockTime ReboundTime { get; set; }

    [DataMember(IsRequired = false, Name = "reboundTeamId", EmitDefaultValue = false)]
    public TeamId ReboundTeamId { get; set; }

    [DataMember(IsRequired = false, Name = "reboundPlayerId", EmitDefaultValue = false)]
    public long? ReboundPlayerId { get; set; }

    /// <summary>
    /// No constructor sets this flag. It reaches the payload only after it is set to true through
    /// the property, because false is its default and is not emitted.
    /// </summary>
    [DataMember(IsRequired = false, Name = "isDeadBallRebound", EmitDefaultValue = false)]
    public bool IsDeadBallRebound { get; set; }
}
