using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.InstantMessaging.DataContracts.ServerMessage
{
    /// <summary>
    /// Indicates whether the client was authenticated or not.
    /// </summary>
    [DataContract]
    public sealed record AuthenticatedMessage : MessageBase
    {
        /// <inheritdoc/>
        public override MessageType MessageType => MessageType.AuthenticatedMessage;

        /// <summary>
        /// Indicates if authentication was accepted.
        /// </summary>
        [DataMember(Name = "successful")]
        public required bool Successful { get; init; }
    }
}
