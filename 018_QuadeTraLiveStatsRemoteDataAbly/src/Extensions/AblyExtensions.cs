/*
 * Resolves which sport id to use, preferring the caller's value and otherwise falling back to the
 * configured default.
 */
using System.Diagnostics.CodeAnalysis;

namespace QuadeTra.LiveStats.RemoteData.Ably.Extensions;

public static class AblyExtensions
{
    public static string GetSportId(this AblyConfig config, int? sportId)
    {
        return config.GetSportId(sportId?.ToString());
    }

    /// <summary>
    /// A null or empty input returns config.SportId; the attribute tells the analyzer that a
    /// non-null input gives a non-null result.
    /// </summary>
    public static string GetSportId(this AblyConfig config, [NotNullIfNotNull(nameof(sportId))] string? sportId)
    {
        if (!string.IsNullOrEmpty(sportId))
        {
            return sportId;
        }
        return config.SportId;
    }
}
