using System.Runtime.Serialization;
using System.Text;
using System.Text.Json.Serialization;

namespace QuadeTra.LiveStats.Prematch.Contracts.V1.Common;

/// <summary>
/// Provides historic statistics for a player.
/// </summary>
[DataContract]
public record PlayerStatisticsDto
{
    /// <summary>
    /// Provides a reference to a player.
    /// </summary>
    [DataMember(Name = "playerId")]
    [JsonPropertyName("playerId")]
    public required IdDto PlayerId { get; init; }

    /// <summary>
    /// Provides the number of games played by the person. This value is typically supplied by the league
    /// in backup files or Synergy statistical exports.
    /// </summary>
    [DataMember(Name = "games")]
    [JsonPropertyName("games")]
    public required int? Games { get; init; }

    /// <summary>
    /// Provides the number of minutes the person has played.
    /// This value is typically supplied by the league in backup files or Synergy statistical exports.
    /// </summary>
    [DataMember(Name = "minutes")]
    [JsonPropertyName("minutes")]
    public required decimal? Minutes { get; init; }

    #region PrintMembers

    /// <inheritdoc />
    public override string ToString()
    {
        // Same layout as the other contracts: the type name, then the members inside "{ ... }".
        var builder = new StringBuilder();
        builder.Append(nameof(PlayerStatisticsDto));
        builder.Append(" { ");

        // PrintMembers always returns true here, so the space before the closing brace is always
        // added.
        if (PrintMembers(builder))
        {
            builder.Append(' ');
        }

        builder.Append('}');

        return builder.ToString();
    }

    /// <inheritdoc />
    protected virtual bool PrintMembers(StringBuilder builder)
    {
        // Virtual rather than private because this record is not sealed, so a derived record can
        // override it and call base to prepend these members. PlayerId prints through IdDto's own
        // ToString.
        builder.Append($"{nameof(PlayerId)} = ");
        builder.Append(PlayerId);
        builder.Append(", ");
        builder.Append($"{nameof(Games)} = ");
        builder.Append(Games);
        builder.Append(", ");
        builder.Append($"{nameof(Minutes)} = ");
        // Minutes is a decimal and prints with the current culture, for example "90.5" or "90,5".
        builder.Append(Minutes);

        // The return value always reports that members were written, which every override and
        // caller depends on.
        return true;
    }

    #endregion PrintMembers
}
