/*
 * One key/value pair attached to a heartbeat.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.DataContracts.Heartbeat
{
    [DataContract]
    public class HeartbeatMetadataDto
    {
        [DataMember]
        public string Key { get; set; }

        [DataMember]
        public string Value { get; set; }

        public HeartbeatMetadataDto(string key, string value)
        {
            Key = key;
            Value = value;
        }

        public HeartbeatMetadataDto Copy()
        {
            // MemberwiseClone copies the two string references. Strings are immutable and the
            // setters replace references, so later changes to either object don't affect the
            // other.
            return (HeartbeatMetadataDto) MemberwiseClone();
        }
    }
}
