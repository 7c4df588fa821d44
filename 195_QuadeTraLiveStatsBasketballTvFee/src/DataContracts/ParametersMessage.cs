/*
 * Parameters message with a types string and two optional settings. FromMessageId is left out of
 * the output when null, and PlayByPlayOnConnect is left out when it is 0.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.TvFeed;

namespace QuadeTra.LiveStats.Basketball.TvFeed.DataContracts
{
    [MessageType("parameters")]
    [DataContract]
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
