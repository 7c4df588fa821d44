using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using QuadeTra.eScoresheet.Volleyball.RemoteDataPublisher.Contracts.Converters;
using QuadeTra.LiveStats.RemoteData.Contracts;
using JetBrains.Annotations;
using Newtonsoft.Json;

namespace QuadeTra.eScoresheet.Volleyball.RemoteDataPublisher.Contracts;

/// <summary>
/// Base for every published message. Because of [DataContract], Newtonsoft.Json writes only members
/// marked [JsonProperty], so an unmarked member never appears in the JSON.
/// </summary>
[DataContract]
public abstract class Base : IMessage
{
    /// <summary>
    /// Alias with no storage of its own: it reads and writes Sequence, so the two never disagree.
    /// It has no [JsonProperty], so only "sequence" is written.
    /// </summary>
    public int SequenceNo
    {
        get => Sequence;
        set => Sequence = value;
    }

    /// <summary>
    /// Message type.
    /// </summary>
    [NotNull]
    [Required]
    [JsonProperty("type", Required = Required.Always)]
    public abstract object Type { get; }

    /// <summary>
    /// Message Id.
    /// </summary>
    /// <remarks>
    /// Unique identifier (aka message GUID).
    /// </remarks>
    [Required(AllowEmptyStrings = true)]
    [JsonProperty("id", Required = Required.Always)]
    public required Guid Id { get; set; }

    /// <summary>
    /// A non-nullable Guid is never null, so the Ignore setting never drops this field and it is
    /// always written.
    /// </summary>
    [JsonProperty("correlationId", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
    public required Guid CorrelationId { get; set; }

    /// <summary>
    /// UTC timestamp when the message was created.
    /// </summary>
    /// <remarks>
    /// UTC timestamp when the message was created.
    /// Precision is limited to milliseconds, e.g., <c>2012-04-23T18:25:43.511Z</c>.
    /// </remarks>
    [NotNull]
    [Required]
    [JsonProperty("utcTimestamp", Required = Required.Always)]
    [JsonConverter(typeof(DateFormatConverter), "yyyy-MM-ddTHH:mm:ss.fffZ")]

    public required DateTime UtcTimestamp { get; set; }
    
    /// <summary>
    /// The sequence number of the message, starting from 1 in the current match.
    /// </summary>
    [Range(1, int.MaxValue)]
    [JsonProperty("sequence", Required = Required.Always)]
    public int Sequence { get; set; } = 1;
}
