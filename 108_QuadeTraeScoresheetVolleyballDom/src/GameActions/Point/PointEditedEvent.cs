/*
 * Records a change of a point's winning team; it carries only the new winner and does not
 * implement IGameProceedEvent.
 */
using System.Runtime.Serialization;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Events.GameActions.Point;

[DataContract]
public sealed class PointEditedEvent : VolleyballEvent
{
    [DataMember(Name = "winnerTeamId")]
    public  TeamId WinnerTeamId { get; set; }

    public PointEditedEvent()
    {
    }

    public PointEditedEvent(TeamId winnerTeamId)
    {
        WinnerTeamId = winnerTeamId;
    }
}
