/*
 * Holds the pre-game signatures together with SignatureDto, which pairs a signature type with a
 * status. Every member is required, so each object must be built with an initializer that names
 * all of them.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.DataContracts.Events;

namespace QuadeTra.LiveStats.Basketball.DataContracts.Events;

[DataContract]
public sealed class PreGameSignaturesSetEventDto : EventDto
{
    [DataMember(Name = "signatures")]
    public required SignatureDto[] Signatures { get; set;  }
}

[DataContract]
public sealed class SignatureDto
{
    [DataMember(Name = "type")]
    public required SignatureTypeDto Type { get; set;  }
    [DataMember(Name = "status")]
    public required SignatureStatusDto Status { get;set;  }
}
