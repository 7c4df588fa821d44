/*
 * Sets the subtype of a foul on an existing game action.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.DataContracts.Events.Fouls;

[DataContract]
public sealed class FoulTypeAssignedEventDto : GameActionEventDto
{
    public FoulTypeAssignedEventDto()
    {
    }

    public FoulTypeAssignedEventDto(string fixtureId, int gameActionId, ActionSubtypeDto foulType) : base(fixtureId,
        gameActionId)
    {
        FoulType = foulType;
    }

    [DataMember(Name = "foulType")]
    public ActionSubtypeDto FoulType { get; set; }
}
