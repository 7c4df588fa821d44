/*
 * Records a rally edit that changes only the serving team, instead of the whole rally container
 * carried by RallyEditedEvent; the user flag goes to the base.
 */
using System.Runtime.Serialization;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Events.GameActions.Rally;

[DataContract]
public sealed class RallyEditedEventV2 : ActionEditedEventBase
{
    [DataMember(Name = "servingTeam")]
    public TeamId ServingTeam { get; set; }
    
    public RallyEditedEventV2()
    {
    }

    public RallyEditedEventV2(TeamId servingTeam, bool isUserFlagged) : base(isUserFlagged)
    {
        ServingTeam = servingTeam;
    }
    
}
