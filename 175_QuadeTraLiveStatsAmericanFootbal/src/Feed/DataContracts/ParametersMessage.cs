/*
 * Parameters message that CreateFeedClient hands to FeedClientWithRequest, listing the wanted
 * message types and a starting message id.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.AmericanFootball.Domain.Events;
using QuadeTra.LiveStats.InVenueFeed.DataContracts;
using QuadeTra.LiveStats.InVenueFeed.Serialization.Attributes;
using QuadeTra.LiveStats.InVenueFeed.Serialization.Converters;
using Newtonsoft.Json;

namespace QuadeTra.LiveStats.AmericanFootball.Compatibility.Feed.DataContracts
{
    [DataContract]
    [MessageType("parameters")]
    public class ParametersMessage : MessageBase
    {
        [DataMember(Name = "types")]
        [JsonConverter(typeof(EnumArrayJsonConverter<MessageType>))]
        public MessageType[] Types { get; set; }

        /// <summary>
        /// EmitDefaultValue = false drops this field only when it is null; 0 is not the default of
        /// int?, so the 0 set by CreateDefault is still written.
        /// </summary>
        [DataMember(Name = "fromMessageId", EmitDefaultValue = false, IsRequired = false)]
        public int? FromMessageId { get; set; }

        /// <summary>
        /// Returns a new instance on each call, asking for Events from id 0, so no two callers
        /// share one object.
        /// </summary>
        public static ParametersMessage CreateDefault()
        {
            return new ParametersMessage
                   {
                       FromMessageId = 0,
                       Types = new[] { MessageType.Events }
                   };
        }
    }
}
