using System.Runtime.Serialization;
using System.Text;
using System.Text.Json.Serialization;

namespace QuadeTra.LiveStats.Prematch.Contracts.V1.Common;

/// <summary>
/// Provides details about the role of a player within a <see cref="ScheduledMatchDto"/>.
/// </summary>
/// <remarks>
/// <para>
/// This message defines the role a <see cref="PlayerDto"/> has performed within a
/// <see cref="ScheduledMatchDto"/>. This information can be used to determine the squad of players that
/// are fielded for a team at the start of a <see cref="ScheduledMatchDto"/>.
/// </para>
/// <para>
/// Within QuadeTra.LiveStats, all players within a match are referred to by a <see cref="PlayerDto.Pno"/>.
/// This Pno value is unique to a player within the match (i.e. different to a roster ID or squad number).
/// </para>
/// <para>
/// Subsequent messages that refer to a player always refer to this property using an integer value.
/// When several players are referenced the values can be formatted as a comma-separated list.
/// </para>
/// </remarks>
[DataContract]
public sealed record PlayerDto : PersonDto
{
    /// <summary>
    /// The Player Number of the player within this match.
    /// This ID is unique within the match only and is used to identify the person in other messages.
    /// </summary>
    [DataMember(Name = "pno")]
    [JsonPropertyName("pno")]
    public required int? Pno { get; init; }

    /// <summary>
    /// The role of the player within the match.
    /// </summary>
    [DataMember(Name = "role")]
    [JsonPropertyName("role")]
    public required string? Role { get; init; }

    /// <summary>
    /// The normal playing position of the player.
    /// This is a free text field, the values for which are set by the referee association responsible
    /// for the competition.
    /// </summary>
    [DataMember(Name = "position")]
    [JsonPropertyName("position")]
    public required string? Position { get; init; }

    /// <summary>
    /// The shirt number of the player.
    /// This is a free text field, the values for which are set by the referee association responsible
    /// for the competition.
    /// </summary>
    /// <remarks>
    /// This value is deprecated in favour of <see cref="HomeShirtNumber"/> and <see cref="AwayShirtNumber"/>.
    /// Clients that can consume either of those fields should do so, only falling back to this field
    /// if they're absent.
    /// </remarks>
    [DataMember(Name = "shirtNumber")]
    [JsonPropertyName("shirtNumber")]
    public required string? ShirtNumber { get; init; }

    /// <summary>
    /// The number of the player's home jersey, if known.
    /// </summary>
    [DataMember(Name = "homeShirtNumber")]
    [JsonPropertyName("homeShirtNumber")]
    public required string? HomeShirtNumber { get; init; }

    /// <summary>
    /// The number of the player's away jersey, if known.
    /// </summary>
    [DataMember(Name = "awayShirtNumber")]
    [JsonPropertyName("awayShirtNumber")]
    public required string? AwayShirtNumber { get; init; }

    /// <summary>
    /// Provides the height of the player (in metres).
    /// </summary>
    [DataMember(Name = "height")]
    [JsonPropertyName("height")]
    public required double? Height { get; init; }

    /// <summary>
    /// Provides the sport class of the player.
    /// This is a free text field, the values for which are set by the referee association responsible
    /// for the competition.
    /// </summary>
    [DataMember(Name = "sportClass")]
    [JsonPropertyName("sportClass")]
    public required string? SportClass { get; init; }

    /// <summary>
    /// Provides the format of the player's scoreboard name.
    /// This is a free text field, the values for which are set by the referee association responsible
    /// for the competition.
    /// </summary>
    [DataMember(Name = "scoreboardName")]
    [JsonPropertyName("scoreboardName")]
    public required string? ScoreboardName { get; init; }

    /// <summary>
    /// Provides the website of the player's profile.
    /// </summary>
    [DataMember(Name = "website")]
    [JsonPropertyName("website")]
    public required string? Website { get; init; }

    /// <summary>
    /// Provides the FIBA ID associated with the person.
    /// </summary>
    [DataMember(Name = "internationalReference")]
    [JsonPropertyName("internationalReference")]
    public required string? InternationalReference { get; init; }

    /// <summary>
    /// Provides the image of the player.
    /// </summary>
    [DataMember(Name = "photo")]
    [JsonPropertyName("photo")]
    public required ImageSetDto? Photo { get; init; }

    /// <summary>
    /// Indicates whether this player is the team's captain.
    /// </summary>
    [DataMember(Name = "isCaptain")]
    [JsonPropertyName("isCaptain")]
    public required bool? IsCaptain { get; init; }

    /// <summary>
    /// Contains competition specific values to apply to the person.
    /// </summary>
    [DataMember(Name = "customValues")]
    [JsonPropertyName("customValues")]
    public required PlayerCustomValuesDto? CustomValues { get; init; }

    #region PrintMembers

    /// <summary>
    /// Replaces the record's generated ToString so the output starts with the type name and then
    /// lists members through this type's own PrintMembers, giving "PlayerDto { ... }" with
    /// PersonDto's members first.
    /// </summary>
    public override string ToString()
    {
        // The builder is local to each call, so ToString keeps no state and concurrent calls on
        // the same instance do not share output.
        var builder = new StringBuilder();
        builder.Append(nameof(PlayerDto));
        builder.Append(" { ");

        // PrintMembers returns true once it has written members; the space then separates the last
        // member from the closing brace, giving "{ Pno = 7 }" rather than "{ Pno = 7}".
        if (PrintMembers(builder))
        {
            builder.Append(' ');
        }

        builder.Append('}');

        return builder.ToString();
    }

    /// <summary>
    /// Overrides PersonDto's printer so a PlayerDto prints the inherited person members before its
    /// own. Any property added to this record must also be appended here, or it will be missing
    /// from ToString output.
    /// </summary>
    protected override bool PrintMembers(StringBuilder builder)
    {
        // The base result tells whether the person part wrote anything. The comma goes in only in
        // that case, so there is never a leading ", " when the base printed nothing.
        if (base.PrintMembers(builder))
        {
            builder.Append(", ");
        }

        // Each nullable value is passed to Append as it stands, so a null shows as an empty value,
        // as in "Pno = , Role = ".
        builder.Append($"{nameof(Pno)} = ");
        builder.Append(Pno);
        builder.Append(", ");
        builder.Append($"{nameof(Role)} = ");
        builder.Append(Role);
        builder.Append(", ");
        builder.Append($"{nameof(Position)} = ");
        builder.Append(Position);
        builder.Append(", ");
        builder.Append($"{nameof(ShirtNumber)} = ");
        builder.Append(ShirtNumber);
        builder.Append(", ");
        builder.Append($"{nameof(HomeShirtNumber)} = ");
        builder.Append(HomeShirtNumber);
        builder.Append(", ");
        builder.Append($"{nameof(AwayShirtNumber)} = ");
        builder.Append(AwayShirtNumber);
        builder.Append(", ");
        // Height is a double, so it is formatted with the current culture; 1.98 may print as
        // "1,98" under a culture that uses a decimal comma.
        builder.Append($"{nameof(Height)} = ");
        builder.Append(Height);
        builder.Append(", ");
        builder.Append($"{nameof(SportClass)} = ");
        builder.Append(SportClass);
        builder.Append(", ");
        builder.Append($"{nameof(ScoreboardName)} = ");
        builder.Append(ScoreboardName);
        builder.Append(", ");
        builder.Append($"{nameof(Website)} = ");
        builder.Append(Website);
        builder.Append(", ");
        builder.Append($"{nameof(InternationalReference)} = ");
        builder.Append(InternationalReference);
        builder.Append(", ");
        builder.Append($"{nameof(Photo)} = ");
        // Photo and CustomValues print through their own ToString, so the nested record text is
        // embedded inline.
        builder.Append(Photo);
        builder.Append(", ");
        builder.Append($"{nameof(IsCaptain)} = ");
        builder.Append(IsCaptain);
        builder.Append(", ");
        builder.Append($"{nameof(CustomValues)} = ");
        builder.Append(CustomValues);

        // Always true, because every member is written whether or not it is null; the caller
        // relies on this to add the space before the closing brace.
        return true;
    }

    #endregion
}
