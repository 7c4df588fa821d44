using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace QuadeTra.eScoresheet.Volleyball.RemoteDataPublisher.Contracts;

/// <summary>
/// Coin toss action message.
/// </summary>
[DataContract]
public sealed class CoinTossAction : SetAction
{
    /// <exclude />
    [Required]
    [JsonProperty("type", Required = Required.Always)]
    public override object Type => nameof(CoinTossAction);

    /// <summary>
    /// Winning team of the coin toss.
    /// </summary>
    [Required(AllowEmptyStrings = true)]
    [JsonProperty("winnerTeam", Required = Required.Always)]
    [JsonConverter(typeof(StringEnumConverter))]
    public required Team WinnerTeam { get; set; }

    /// <summary>
    /// Winning team choice.
    /// </summary>
    /// <remarks>
    /// Present only when team have made choice.
    /// </remarks>
    [JsonProperty("winnerChoice", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
    [JsonConverter(typeof(StringEnumConverter))]
    public CoinTossChoice? WinnerChoice { get; set; }

    /// <summary>
    /// Losing team choice.
    /// </summary>
    /// <remarks>
    /// Present only when team have made choice.
    /// </remarks>
    [JsonProperty("loserChoice", Required = Required.AllowNull, NullValueHandling = NullValueHandling.Ignore)]
    [JsonConverter(typeof(StringEnumConverter))]
    public CoinTossChoice? LoserChoice { get; set; }

    /// <summary>
    /// True when the action has been confirmed otherwise false.
    /// </summary>
    [JsonProperty("isConfirmed", Required = Required.Always)]
    public required bool IsConfirmed { get; set; }
}
