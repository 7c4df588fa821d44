/*
 * Records a new rally opened in a given set with its serving team; it is not a game-proceed event
 * and, unlike ServedAndRallyStartedEvent, names no server.
 */
using System.Runtime.Serialization;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Events.GameActions.Rally;

[DataContract]
public sealed class RallyAddedEvent : VolleyballEvent
{
    [DataMember(Name = "gamesetNumber")]
    public int GamesetNumber { get; set; }

    [DataMember(Name = "servingTeam")]
    public TeamId ServingTeam { get; set; }
    
    public RallyAddedEvent()
    {
    }

    public RallyAddedEvent(int gamesetNumber, TeamId servingTeam)
    {
        GamesetNumber = gamesetNumber;
        ServingTeam = servingTeam;
    }
    
}
