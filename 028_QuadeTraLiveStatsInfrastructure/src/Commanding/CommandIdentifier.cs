/*
 * Carries a command's identifiers and a UTC timestamp as a data contract under camel-case member
 * names.
 */
namespace QuadeTra.LiveStats.Infrastructure.Commanding
{
    using System;
    using System.Runtime.Serialization;

    [DataContract]
    [Obsolete("Use RequestMetadata instead.")]
    public class CommandIdentifier
    {
        /// <summary>
        /// IsRequired makes data contract deserialization reject input that lacks commandId.
        /// </summary>
        [DataMember(Name = "commandId", IsRequired = true)]
        public Guid CommandId { get; set; }

        [DataMember(Name = "correlationId")]
        public Guid CorrelationId { get; set; }

        [DataMember(Name = "timeStampUtc")]
        public DateTime TimeStampUtc { get; set; }
    }
}
