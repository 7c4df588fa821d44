/*
 * Event recording a court switch through a single value, the team on the left. The constructor
 * sets it, and it is serialized as teamOnLeft.
 */
using System.Runtime.Serialization;
using QuadeTra.eScoresheet.Volleyball.Domain.Events.GameActions.Common;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Events.GameActions.CourtSwitch;

[DataContract]
public sealed class CourtSwitchAddedEvent : VolleyballEvent
{
    [DataMember(Name = "teamOnLeft")]
    public TeamId TeamOnLeft { get; set; }

    public CourtSwitchAddedEvent()
    {
    }

    public CourtSwitchAddedEvent(TeamId teamOnLeft)
    {
        TeamOnLeft = teamOnLeft;
    }
}
