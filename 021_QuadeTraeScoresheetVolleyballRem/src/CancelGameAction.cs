using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace QuadeTra.eScoresheet.Volleyball.RemoteDataPublisher.Contracts;

/// <summary>
/// Cancel game action message.
/// | Use case | Contract |
/// | -------- | ---------|
/// | Canceled game with state. | Send as many messages as needed follow by this message. |
/// | Canceled game without state. | Only this message. |
/// </summary>
[DataContract]
public sealed class CancelGameAction : Base
{
    /// <exclude />
    [Required]
    [JsonProperty("type", Required = Required.Always)]
    public override object Type => nameof(CancelGameAction);
}
