using System.Runtime.Serialization;
using QuadeTra.LiveStats.DataContracts;
using QuadeTra.LiveStats.Messaging.ServiceBus.DataContracts;

namespace QuadeTra.LiveStats.Aggregation
{
    /// <summary>
    /// Message for requesting Aggregator be re-bootstrapped for FixtureId
    /// </summary>
    [DataContract]
    public class ForceRebootstrapRequestDto: IDto, IObjectWithFixtureId
    {
        /// <summary>
        /// Fixture ID
        /// </summary>
        [DataMember(Name = "fixtureId")]
        [RouteOn]
        public string FixtureId { get; set; }
    }
}
