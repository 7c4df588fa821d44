/*
 * Announces that an instance became master for a fixture; the fixture id is marked as the routing
 * key.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.DataContracts;
using QuadeTra.LiveStats.Messaging.ServiceBus.DataContracts;


namespace QuadeTra.LiveStats.GameServer.DataContracts
{
    [DataContract]
    public sealed class MasterElectedDto : IDto, IObjectWithFixtureId
    {
        [DataMember]
        [RouteOn]
        public string FixtureId { get; set; }

        [DataMember]
        public string SourceInstance { get; set; }
    }
}
