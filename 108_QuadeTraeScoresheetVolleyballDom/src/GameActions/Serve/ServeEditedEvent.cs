/*
 * Records a change to a serve's server id and position; it has no rally id and is not a
 * game-proceed event.
 */
using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Events.GameActions.Serve;

[DataContract]
public sealed class ServeEditedEvent : VolleyballEvent
{
    [DataMember(Name = "serverId")]
    public long ServerId { get; set; }
    
    [DataMember(Name = "serverPosition")]
    public int ServerPosition { get; set; }

    public ServeEditedEvent()
    {
    }

    public ServeEditedEvent(long serverId, int serverPosition)
    {
        ServerId = serverId;
        ServerPosition = serverPosition;
    }
}
