/*
 * Client message to join a fixture, adding nothing beyond its route to the inherited correlation
 * and fixture ids.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.InstantMessaging.DataContracts.ClientMessage;

[DataContract]
public sealed record JoinFixtureMessage : MessageBaseWithFixtureId
{
    public const string Url = "joinFixture";

    public override string Route => Url;
}
