using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace QuadeTra.eScoresheet.Volleyball.RemoteDataPublisher.Contracts;

/// <summary>
/// Reset message, requesting clients to discard any received
/// state and resynchronise using the following set of state-related messages
/// (all messages between this message and the next state-related message, e.g.,
/// <see cref="SetEndAction"/>).
/// E.g., we can use it to resend snapshot of whole state at any time we want in
/// case of new subscriber subscribed to our topic and we need to ensure a full state.
/// </summary>
[DataContract]
public sealed class ResetMatchState : Base
{
    /// <exclude />
    [Required]
    [JsonProperty("type", Required = Required.Always)]
    public override object Type => nameof(ResetMatchState);
}
