/*
 * Describes the "parameters" feed message, which names the message types wanted, a message id to
 * start from and a flag for play-by-play on connect. CreateDefault builds one listing the usual
 * match message types.
 */
using System.Runtime.Serialization;

using QuadeTra.LiveStats.Core.Serialization;
using QuadeTra.LiveStats.InVenueFeed.DataContracts;
using QuadeTra.LiveStats.InVenueFeed.Serialization.Attributes;
using QuadeTra.LiveStats.InVenueFeed.Serialization.Converters;

using Newtonsoft.Json;

namespace QuadeTra.LiveStats.ALTAVAN.Compatibility.Basketball.Feed.DataContracts
{
    [DataContract]
    [MessageType("parameters")]
    public class ParametersMessage : MessageBase
    {
        /// <summary>
        /// Types is serialized as an array of enum values through EnumArrayJsonConverter, not
        /// through the default enum handling.
        /// </summary>
        [DataMember(Name = "types")]
        [JsonConverter(typeof(EnumArrayJsonConverter<MessageType>))]
        public MessageType[] Types { get; set; }

        [DataMember(Name = "fromMessageId")]
        public int FromMessageId { get; set; }

        /// <summary>
        /// Written through BooleanJsonConverter. Because EmitDefaultValue is false, a false value
        /// is left out of the output.
        /// </summary>
        [DataMember(Name = "playbyplayOnConnect", EmitDefaultValue = false)]
        [JsonConverter(typeof(BooleanJsonConverter))]
        public bool PlayByPlayOnConnect { get; set; }

        public static ParametersMessage CreateDefault()
        {
            // Only Types is set here, so FromMessageId stays 0 and PlayByPlayOnConnect stays
            // false. Eight message types are listed.
            return new ParametersMessage
            {
                Types = new[] 
                { 
                    MessageType.Setup, 
                    MessageType.Teams, 
                    MessageType.Officials, 
                    MessageType.MatchInformation, 
                    MessageType.Status, 
                    MessageType.BoxScore, 
                    MessageType.PlayByPlay, 
                    MessageType.Summary 
                }
            };
        }
    }
}
