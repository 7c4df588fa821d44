/*
 * Carries the new player id for an edited assist. The fixture and game action ids go to the
 * GameActionEventDto base constructor, and only PlayerId is set here.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.DataContracts.Events;

namespace QuadeTra.LiveStats.Basketball.DataContracts.Events.Shots;

[DataContract]
public sealed class AssistEditedEventDto : GameActionEventDto
{
    [DataMember(Name = "playerId")]
    public long PlayerId { get; set; }

    public AssistEditedEventDto() { }

    public AssistEditedEventDto(string fixtureId, int gameActionId, long playerId)
        : base(fixtureId, gameActionId)
    {
        PlayerId = playerId;
    }
}
