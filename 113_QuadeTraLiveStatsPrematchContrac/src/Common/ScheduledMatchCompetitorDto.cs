using System.Runtime.Serialization;
using System.Text;
using System.Text.Json.Serialization;

namespace QuadeTra.LiveStats.Prematch.Contracts.V1.Common;

/// <summary>
/// Provides information about a team which is involved in a <see cref="ScheduledMatchDto"/>.
/// </summary>
[DataContract]
public sealed record ScheduledMatchCompetitorDto
{
    /// <summary>
    /// The ID of the team. This value can be used to obtain information about this team using the
    /// Squad and Roster API methods.
    /// </summary>
    [DataMember(Name = "teamId")]
    [JsonPropertyName("teamId")]
    public required IdDto TeamId { get; init; }

    /// <summary>
    /// The ID of the competitor that this team represented for the match.
    /// This value can be used to identify this team in the RunningScore API methods.
    /// </summary>
    [DataMember(Name = "homeCompetitorId")]
    [JsonPropertyName("homeCompetitorId")]
    public required IdDto HomeCompetitorId { get; init; }

    /// <summary>
    /// The name of the team. This field is free text and any format may be used.
    /// This field could include club names, school names, representative team names or sporting club names.
    /// </summary>
    [DataMember(Name = "teamName")]
    [JsonPropertyName("teamName")]
    public required string? TeamName { get; init; }

    /// <summary>
    /// An alternative abridged name of the competitor that is no more than 12 characters.
    /// </summary>
    [DataMember(Name = "shortTeamName")]
    [JsonPropertyName("shortTeamName")]
    public required string? ShortTeamName { get; init; }

    /// <summary>
    /// An alternative abridged name of the competitor that is 1, 2 or 3 characters.
    /// </summary>
    [DataMember(Name = "shortTeamCode")]
    [JsonPropertyName("shortTeamCode")]
    public required string? ShortTeamCode { get; init; }

    /// <summary>
    /// Provides the international name of the team.
    /// </summary>
    [DataMember(Name = "internationalTeamName")]
    [JsonPropertyName("internationalTeamName")]
    public required string? InternationalTeamName { get; init; }

    /// <summary>
    /// Provides the shortened name of the team suitable for international use.
    /// </summary>
    [DataMember(Name = "internationalShortTeamName")]
    [JsonPropertyName("internationalShortTeamName")]
    public required string? InternationalShortTeamName { get; init; }

    /// <summary>
    /// Provides the code for the team suitable for international use.
    /// </summary>
    [DataMember(Name = "internationalShortTeamCode")]
    [JsonPropertyName("internationalShortTeamCode")]
    public required string? InternationalShortTeamCode { get; init; }

    /// <summary>
    /// Provides the score of the team for the match.
    /// </summary>
    /// <remarks>
    /// <para>
    /// This value is commonly used in completed matches as it reflects the final score of the match.
    /// This field should not be used in uncompleted matches, as it represents the match officials' view of the
    /// result of the match at the time the result was submitted, which may not correspond with the
    /// results of the next match.
    /// </para>
    /// </remarks>
    [DataMember(Name = "scoreString")]
    [JsonPropertyName("scoreString")]
    public required string? ScoreString { get; init; }

    /// <summary>
    /// Provides a secondary result for a team relating to extra periods in a match.
    /// </summary>
    [DataMember(Name = "scoreSecondaryString")]
    [JsonPropertyName("scoreSecondaryString")]
    public required string? ScoreSecondaryString { get; init; }

    /// <summary>
    /// Provides the completion status of the match.
    /// </summary>
    [DataMember(Name = "completionStatus")]
    [JsonPropertyName("completionStatus")]
    public required string? CompletionStatus { get; init; }

    /// <summary>
    /// Provides an override for the result placing of the team after the outcome of the <see cref="ScheduledMatchDto"/>.
    ///  </summary>
    /// <remarks>
    /// <para>
    /// This value is used to determine the ladder of a competition and will be based on whether the referee
    /// association was responsible for entering the result of the match or not.
    /// </para>
    /// </remarks>
    [DataMember(Name = "resultPlacing")]
    [JsonPropertyName("resultPlacing")]
    public required int? ResultPlacing { get; init; }

    /// <summary>
    /// Provides a flag indicating whether the result for this team in the <see cref="ScheduledMatchDto"/> was a
    /// draw after the conclusion of the match.
    /// </summary>
    [DataMember(Name = "isDrawn")]
    [JsonPropertyName("isDrawn")]
    public required bool? IsDrawn { get; init; }

    #region PrintMembers

    /// <inheritdoc />
    public override string ToString()
    {
        // Replaces the generated ToString so the text is "ScheduledMatchCompetitorDto { ... }"
        // with the members in the order declared in this record.
        var builder = new StringBuilder();
        builder.Append(nameof(ScheduledMatchCompetitorDto));
        builder.Append(" { ");

        // The returned flag is always true here, so the text always ends with " }".
        if (PrintMembers(builder))
        {
            builder.Append(' ');
        }

        builder.Append('}');

        return builder.ToString();
    }

    /// <summary>
    /// Private rather than protected virtual because the record is sealed. Any property added to
    /// this record must be appended here, or it will be missing from the printed text.
    /// </summary>
    private bool PrintMembers(StringBuilder builder)
    {
        // TeamId and HomeCompetitorId are non-nullable IdDto values and print through IdDto's
        // ToString. The string fields after them print as empty text when null.
        builder.Append($"{nameof(TeamId)} = ");
        builder.Append(TeamId);
        builder.Append(", ");
        builder.Append($"{nameof(HomeCompetitorId)} = ");
        builder.Append(HomeCompetitorId);
        builder.Append(", ");
        builder.Append($"{nameof(TeamName)} = ");
        builder.Append(TeamName);
        builder.Append(", ");
        builder.Append($"{nameof(ShortTeamName)} = ");
        builder.Append(ShortTeamName);
        builder.Append(", ");
        builder.Append($"{nameof(ShortTeamCode)} = ");
        builder.Append(ShortTeamCode);
        builder.Append(", ");
        builder.Append($"{nameof(InternationalTeamName)} = ");
        builder.Append(InternationalTeamName);
        builder.Append(", ");
        builder.Append($"{nameof(InternationalShortTeamName)} = ");
        builder.Append(InternationalShortTeamName);
        builder.Append(", ");
        builder.Append($"{nameof(InternationalShortTeamCode)} = ");
        builder.Append(InternationalShortTeamCode);
        builder.Append(", ");
        // Score fields are free-form strings and are printed exactly as received, with no parsing
        // or formatting.
        builder.Append($"{nameof(ScoreString)} = ");
        builder.Append(ScoreString);
        builder.Append(", ");
        builder.Append($"{nameof(ScoreSecondaryString)} = ");
        builder.Append(ScoreSecondaryString);
        builder.Append(", ");
        builder.Append($"{nameof(CompletionStatus)} = ");
        builder.Append(CompletionStatus);
        builder.Append(", ");
        builder.Append($"{nameof(ResultPlacing)} = ");
        builder.Append(ResultPlacing);
        builder.Append(", ");
        // IsDrawn is a nullable bool and prints as "True", "False" or empty when null, so an
        // unknown result cannot be confused with a false one.
        builder.Append($"{nameof(IsDrawn)} = ");
        builder.Append(IsDrawn);

        // Always true, because every member is appended unconditionally.
        return true;
    }

    #endregion PrintMembers
}
