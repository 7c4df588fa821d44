/*
 * Client message to leave a fixture; like the join message, it adds only its route to the
 * inherited ids.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.InstantMessaging.DataContracts.ClientMessage;

[DataContract]
public sealed record LeaveFixtureMessage : MessageBaseWithFixtureId
{
    public const string Url = "leaveFixture";

    public override string Route => Url;
}
