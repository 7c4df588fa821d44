/*
 * Announces the post-game signatures. No constructor is declared, so the required modifier forces
 * callers to set Signatures in an object initializer.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.DataContracts.Events;

namespace QuadeTra.LiveStats.Basketball.DataContracts.Events;

[DataContract]
public sealed class PostGameSignaturesSetEventDto : EventDto
{
    [DataMember(Name = "signatures")]
    public required SignatureDto[] Signatures { get; set;  }
}
