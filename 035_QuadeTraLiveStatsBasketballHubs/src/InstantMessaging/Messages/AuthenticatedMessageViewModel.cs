/*
 * Payload pushed to hub clients when the messaging client reports authentication.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Hubs.InstantMessaging.Messages
{
    [DataContract]
    public class AuthenticatedMessageViewModel
    {
        [DataMember(Name = "fixtureId")] public string FixtureId { get; set; }
    }
}
