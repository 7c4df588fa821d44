/*
 * Abstract base for feed messages that are serialized as data contracts.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Altavel.TvFeed.DataContracts
{
    [DataContract]
    public abstract class MessageBase
    {
        /// <summary>
        /// Serialized under the key "type"; only code in this assembly can set it.
        /// </summary>
        [DataMember(Name = "type")]
        public string Type { get; internal set; }
    }
}
