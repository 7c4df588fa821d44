/*
 * Changes whether a foul is offensive. Here the flag is a plain bool, while the foul edit and
 * insert events use a nullable bool.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.DataContracts.Events.Fouls;

[DataContract]
public sealed class FoulOffenseChangedEventDto : GameActionEventDto
{
    public FoulOffenseChangedEventDto()
    {
    }

    public FoulOffenseChangedEventDto(string fixtureId, int gameActionId, bool offensive) : base(fixtureId, gameActionId)
    {
        Offensive = offensive;
    }
        
    [DataMember(Name = "offensive")]
    public bool Offensive { get; set; }
}
