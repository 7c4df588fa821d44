using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.DataWarehouse.LiveStream.DataContracts;

// Engine message:
// {"type":"authenticated","lastMessageId":0}
[DataContract]
[SuppressMessage("ReSharper", "StringLiteralTypo")]
internal sealed class AuthenticatedMessage : MessageBase 
{
    /// <summary>
    /// Fixed discriminator; incoming values are discarded by the empty setter.
    /// </summary>
    public override string Type { get => "authenticated"; set { } }

    // Last message ID received by the client in the last session with the given FixtureId
    [DataMember(Name = "lastMessageId")] 
    public int LastMessageId { get; set; }

    /// <summary>
    /// Keeps a public parameterless constructor for serializers; LastMessageId defaults to 0.
    /// </summary>
    public AuthenticatedMessage()
    {
    }
}
