using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.TvFeed
{
    /// <summary>
    ///     Base class for TV Feed message classes. Note the serializer must be told about any message
    ///     class, so in reality the app will always use a derived class.
    /// </summary>
    [DataContract]
    public class MessageBase
    {
        /// <summary>
        ///     Gets the message type. Should be a singleton in a derived class, for performance.
        /// </summary>
        [DataMember(Name = "type")]
        public string Type { get; set; }
    }
}
