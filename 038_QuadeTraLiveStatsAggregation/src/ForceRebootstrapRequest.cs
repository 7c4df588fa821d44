/*
 * Bus message asking for one fixture to be rebootstrapped; EventStreamSubscriber handles it by
 * calling Bootstrap with its FixtureId.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.DataContracts;
using QuadeTra.LiveStats.Messaging.ServiceBus.DataContracts;

namespace QuadeTra.LiveStats.Aggregation
{
    [DataContract]
    public sealed class ForceRebootstrapRequest : IDto, IObjectWithFixtureId
    {
        [DataMember(Name = "fixtureId")]
        [RouteOn]
        public string FixtureId { get; set; }
    }
}
