/*
 * Event that gives a captain id for each of the two teams. Both ids are nullable longs, and the
 * parameterless constructor leaves each one null.
 */
using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Events.GameSetup;

public class TeamCaptainsUpdatedEvent : VolleyballEvent
{
    [DataMember(Name = "teamOneCaptainId")] public long? TeamOneCaptainId { get; set; }
    [DataMember(Name = "teamTwoCaptainId")] public long? TeamTwoCaptainId { get; set; }

    public TeamCaptainsUpdatedEvent() { }

    public TeamCaptainsUpdatedEvent(long? teamOneCaptainId, long? teamTwoCaptainId)
    {
        TeamOneCaptainId = teamOneCaptainId;
        TeamTwoCaptainId = teamTwoCaptainId;
    }
}
