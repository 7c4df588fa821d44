using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.InstantMessaging.DataContracts.ServerMessage
{
    /// <summary>
    /// Indicates acknowledgement from the server that a message was received.
    /// </summary>
    [DataContract]
    public sealed record AcknowledgedMessage : MessageBase
    {
        /// <inheritdoc/>
        public override MessageType MessageType => MessageType.AcknowledgementMessage;
    }
}
