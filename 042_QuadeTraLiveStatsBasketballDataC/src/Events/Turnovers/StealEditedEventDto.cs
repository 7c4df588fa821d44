/*
 * Carries the new player for an edited steal. The fixture and game action ids go to the base
 * constructor, and only PlayerId is set here.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.DataContracts.Events;

namespace QuadeTra.LiveStats.Basketball.DataContracts.Events.Turnovers;

[DataContract]
public sealed class StealEditedEventDto : GameActionEventDto
{
    [DataMember(Name = "playerId")]
    public long PlayerId { get; set; }

    public StealEditedEventDto() { }

    public StealEditedEventDto(string fixtureId, int gameActionId, long playerId)
        : base(fixtureId, gameActionId)
    {
        PlayerId = playerId;
    }
}
