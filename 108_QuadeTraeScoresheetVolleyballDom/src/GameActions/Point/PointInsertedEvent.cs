/*
 * Records a point placed after an existing action instead of appended, carrying the same winner,
 * rally and creator fields as the plain point-added event.
 */
using System;
using System.Runtime.Serialization;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Events.GameActions.Point;
[DataContract]
public sealed class PointInsertedEvent : ActionInsertedEventBase
{
    [DataMember(Name = "winnerTeamId")]
    public TeamId WinnerTeamId { get; set; }

    [DataMember(Name = "rallyId")]
    public Guid? RallyId { get; set; }

    [DataMember(Name = "createdByActionId")]
    public Guid? CreatedByActionId { get; set; }

    public PointInsertedEvent()
    {
    }

    /// <summary>
    /// The anchor action id, set number and user flag go to ActionInsertedEventBase; only the
    /// point's own fields are set here.
    /// </summary>
    public PointInsertedEvent(Guid? rallyId, TeamId winnerTeamId, Guid? createdByActionId, Guid afterActionId, int gamesetNumber, bool isUserFlagged) : base(afterActionId,
        gamesetNumber, isUserFlagged)
    {
        WinnerTeamId = winnerTeamId;
        RallyId = rallyId;
        CreatedByActionId = createdByActionId;
    }
}
