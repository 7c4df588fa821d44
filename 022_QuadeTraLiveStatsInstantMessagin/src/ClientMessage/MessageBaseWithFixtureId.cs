/*
 * Base for client messages scoped to one fixture, adding a required integer fixture id to the
 * inherited correlation id.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.InstantMessaging.DataContracts.ClientMessage;

[DataContract]
public abstract record MessageBaseWithFixtureId : MessageBase
{
    [DataMember(Name = "fixtureId", IsRequired = true)]
    public required int FixtureId { get; init; }
}
