/*
 * Event carrying the full set of protest signatures for a fixture; because Signatures is required,
 * every C# object initializer must assign it.
 */
namespace QuadeTra.LiveStats.Basketball.DataContracts.Events;

using QuadeTra.LiveStats.DataContracts.Events;
using System.Runtime.Serialization;

[DataContract]
public sealed class GameProtestSignaturesSetEventDto : EventDto
{
    [DataMember(Name = "signatures")]
    public required SignatureDto[] Signatures { get; set; }

    public GameProtestSignaturesSetEventDto()
    {
    }
}
