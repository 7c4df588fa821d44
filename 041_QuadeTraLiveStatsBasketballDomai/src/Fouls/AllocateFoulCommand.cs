using System;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Core.DataContracts.Commands;

namespace QuadeTra.LiveStats.Basketball.Domain.Commands.Fouls;

/// <summary>
/// Command that attaches an existing foul to the person who committed it. The class carries a
/// DataContract attribute, so its members go by their DataMember names.
/// </summary>
[DataContract]
public sealed class AllocateFoulCommand : FibaCommand
{
    public AllocateFoulCommand()
    {
    }

    public AllocateFoulCommand(
        Guid commandId,
        Guid correlationId,
        string fixtureId,
        int foulId,
        long? personId,
        PersonRole? personRole)
        : base(commandId, correlationId, fixtureId)
    {
        FoulId = foulId;
        PersonId = personId;
        PersonRole = personRole;
    }

    [DataMember(IsRequired = true, Name = "foulId")]
    public int FoulId { get; set; }

    /// <summary>
    /// Both person fields are required on the wire, but null is a legal value for each, so the
    /// sender must emit the key even when it has nothing to put in it.
    /// </summary>
    [DataMember(IsRequired = true, Name = "personId")]
    public long? PersonId { get; set; }

    [DataMember(IsRequired = true, Name = "personRole")]
    public PersonRole? PersonRole { get; set; }
}
