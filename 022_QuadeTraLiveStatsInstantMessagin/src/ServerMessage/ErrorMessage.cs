using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.InstantMessaging.DataContracts.ServerMessage
{
    /// <summary>
    /// An error with an error code.
    /// </summary>
    [DataContract]
    public sealed record ErrorMessage : MessageBase
    {
        /// <inheritdoc/>
        public override MessageType MessageType => MessageType.ErrorMessage;

        /// <summary>
        /// A message explaining the error.
        /// </summary>
        [DataMember(Name = "message")]
        public required string Message { get; init; }

        /// <summary>
        /// The error code.
        /// </summary>
        [DataMember(Name = "code")]
        public required ErrorCode Code { get; init; }
    }
}
