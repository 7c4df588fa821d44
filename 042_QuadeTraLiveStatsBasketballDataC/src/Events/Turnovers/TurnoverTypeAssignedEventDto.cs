/*
 * Sets the subtype of a turnover, carrying only an ActionSubtypeDto. The fixture and game action
 * ids are passed to the base constructor.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.DataContracts.Events;

namespace QuadeTra.LiveStats.Basketball.DataContracts.Events.Turnovers;

[DataContract]
public sealed class TurnoverTypeAssignedEventDto : GameActionEventDto
{
    [DataMember(Name = "turnoverType")]
    public ActionSubtypeDto TurnoverType { get; set; }

    public TurnoverTypeAssignedEventDto() { }

    public TurnoverTypeAssignedEventDto(string fixtureId, int gameActionId, ActionSubtypeDto turnoverType)
        : base(fixtureId, gameActionId)
    {
        TurnoverType = turnoverType;
    }
}
