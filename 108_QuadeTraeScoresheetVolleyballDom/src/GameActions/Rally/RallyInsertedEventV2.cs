/*
 * Records a rally inserted after an existing action, carrying only its serving team instead of a
 * full container.
 */
using System;
using System.Runtime.Serialization;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Events.GameActions.Rally;
[DataContract]
public sealed class RallyInsertedEventV2 : ActionInsertedEventBase
{
    [DataMember(Name = "servingTeam")]
    public TeamId ServingTeam { get; set; }

    public RallyInsertedEventV2()
    {
    }

    /// <summary>
    /// The serving team comes first here, while the anchor id, set and flag go to the base in that
    /// order.
    /// </summary>
    public RallyInsertedEventV2(TeamId servingTeam, Guid afterActionId, int gameset, bool isUserFlagged) : base(afterActionId, gameset, isUserFlagged)
    {
        ServingTeam = servingTeam;
    }
}
