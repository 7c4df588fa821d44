/*
 * Registers an assist by linking a shot id to the assisting player. The base constructor receives
 * the fixture and game action ids, so the assist has its own action id, separate from ShotId.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.DataContracts.Events;

namespace QuadeTra.LiveStats.Basketball.DataContracts.Events.Shots;

[DataContract]
public sealed class AssistRegisteredEventDto : GameActionEventDto
{
    [DataMember(Name = "shotId")]
    public int ShotId { get; set; }
    [DataMember(Name = "playerId")]
    public long PlayerId { get; set; }

    public AssistRegisteredEventDto() { }

    public AssistRegisteredEventDto(string fixtureId, int gameActionId, int shotId, long playerId)
        : base(fixtureId, gameActionId)
    {
        ShotId = shotId;
        PlayerId = playerId;
    }
}
