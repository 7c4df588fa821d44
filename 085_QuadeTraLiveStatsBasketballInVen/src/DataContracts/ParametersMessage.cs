/*
 * Carries the "parameters" message: a Types string and two optional settings. Because
 * EmitDefaultValue is false, a null FromMessageId or a PlayByPlayOnConnect of 0 is left out of the
 * serialized output.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.InVenueFeed.DataContracts;
using QuadeTra.LiveStats.InVenueFeed.Serialization.Attributes;

namespace QuadeTra.LiveStats.Basketball.InVenueFeed.DataContracts
{
    [DataContract]
    [MessageType("parameters")]
    public class ParametersMessage : MessageBase
    {
        [DataMember(Name = "types")]
        public string Types { get; set; }

        [DataMember(Name = "fromMessageId", EmitDefaultValue = false, IsRequired = false)]
        public int? FromMessageId { get; set; }

        [DataMember(Name = "playbyplayOnConnect", EmitDefaultValue = false, IsRequired = false)]
        public int PlayByPlayOnConnect { get; set; }
    }
}
