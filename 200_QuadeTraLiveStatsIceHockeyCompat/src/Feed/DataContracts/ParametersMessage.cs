/*
 * Feed request message tagged "parameters". It lists which message types the client wants and,
 * optionally, the message id to resume from.
 */
namespace QuadeTra.LiveStats.IceHockey.Compatibility.Feed.DataContracts
{
    using QuadeTra.LiveStats.InVenueFeed.DataContracts;
    using QuadeTra.LiveStats.InVenueFeed.Serialization.Attributes;
    using QuadeTra.LiveStats.InVenueFeed.Serialization.Converters;
    using Newtonsoft.Json;
    using System.Runtime.Serialization;

    [DataContract]
    [MessageType("parameters")]
    public class ParametersMessage : MessageBase
    {
        /// <summary>
        /// The custom converter serializes the enum array through the feed library's
        /// EnumArrayJsonConverter rather than the default enum handling.
        /// </summary>
        [DataMember(Name = "types")]
        [JsonConverter(typeof(EnumArrayJsonConverter<MessageType>))]
        public MessageType[] Types { get; set; }

        /// <summary>
        /// EmitDefaultValue = false means a null value is left out of the serialized message
        /// entirely, instead of being written as null.
        /// </summary>
        [DataMember(Name = "fromMessageId", EmitDefaultValue = false, IsRequired = false)]
        public int? FromMessageId { get; set; }

        /// <summary>
        /// Default request: only event messages, starting from message id 0.
        /// </summary>
        public static ParametersMessage CreateDefault()
        {
            return new ParametersMessage
            {
                FromMessageId = 0,
                Types = new[] {MessageType.Events}
            };
        }
    }
}
