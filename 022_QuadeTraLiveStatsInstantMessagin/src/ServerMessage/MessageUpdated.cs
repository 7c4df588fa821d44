using System.Diagnostics.CodeAnalysis;

namespace QuadeTra.LiveStats.InstantMessaging.DataContracts.ServerMessage
{
    /// <summary>
    /// A message was updated.
    /// </summary>
    public sealed record MessageUpdated : MessageWithIdBase
    {
        /// <inheritdoc/>
        public override MessageType MessageType => MessageType.MessageUpdated;
    }
}
