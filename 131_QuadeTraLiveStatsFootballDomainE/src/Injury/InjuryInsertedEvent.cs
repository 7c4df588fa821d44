/*
 * Insertion counterpart of the injury edit event, with the same three members and data member
 * names, including the nullable player id.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Events.Injury;

[DataContract]
public class InjuryInsertedEvent : GameActionInsertedEvent
{
    [DataMember(Name = "teamId")]
    public TeamId TeamId { get; set; }

    [DataMember(Name = "isOffPitch")]
    public bool IsOffPitch { get; set; }

    [DataMember(Name = "playerId")]
    public int? PlayerId { get; set; }
}
