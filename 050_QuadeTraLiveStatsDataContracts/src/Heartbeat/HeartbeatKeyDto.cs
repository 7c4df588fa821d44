using System.Runtime.Serialization;
using QuadeTra.LiveStats.Messaging.ServiceBus.DataContracts;

namespace QuadeTra.LiveStats.DataContracts.Heartbeat
{
    /// <summary>
    ///     Primary key of the heartbeat.
    ///     Heartbeats with the same key shall never coexist within one subscription,
    ///     as each newer heartbeat is considered a replacement for all previous ones.
    /// </summary>
    [DataContract]
    public class HeartbeatKeyDto
    {
        /// <summary>
        /// All four key members carry RouteOn, so each of them takes part in routing.
        /// </summary>
        [DataMember]
        [RouteOn]
        public HeartbeatSourceTypeDto SourceType { get; set; }

        [DataMember]
        [RouteOn]
        public string SourceInstance { get; set; }

        [DataMember]
        [RouteOn]
        public string EquipmentGroup { get; set; }

        [DataMember]
        [RouteOn]
        public string FixtureId { get; set; }

        /// <summary>
        /// Two keys with the same four values name the same heartbeat, so a newer one replaces the
        /// older.
        /// </summary>
        public HeartbeatKeyDto(HeartbeatSourceTypeDto sourceType, string sourceInstance, string equipmentGroup, string fixtureId)
        {
            SourceType = sourceType;
            SourceInstance = sourceInstance;
            EquipmentGroup = equipmentGroup;
            FixtureId = fixtureId;
        }

        /// <summary>
        /// Used for logging; lists all four key members.
        /// </summary>
        public override string ToString()
        {
            return $"HeartbeatKeyDto[SoureType: {SourceType}, SourceInstance: {SourceInstance}, EquipmentGroup: {EquipmentGroup}, FixtureId: {FixtureId}]";
        }
    }
}
