/*
 * Converts release notes statuses to and from their lowercase wire names, which match the enum's
 * EnumMember values, and throws for anything outside the two known statuses.
 */
using System.Diagnostics.CodeAnalysis;

namespace QuadeTra.LiveStats.ReleaseNotes.Contracts.V1.Extensions;

[SuppressMessage("Sonar Code Smell", "S125:Sections of code should not be commented out", Justification = "Switch-case use can lead to compilation errors")]
public static class ReleaseNotesStatusExtensions
{
    /// <summary>
    /// Throws for any integer cast to the enum that is neither Draft nor Public.
    /// </summary>
    public static string ToName(this ReleaseNotesStatus value)
        => value switch
        {
            ReleaseNotesStatus.Draft => "draft",
            ReleaseNotesStatus.Public => "public",
            _ => throw new ArgumentOutOfRangeException(nameof(value)),
        };

    public static ReleaseNotesStatus ToReleaseNotesStatus(this string status)
    {
        ArgumentNullException.ThrowIfNull(status);
        // Matching ignores case, so "Draft" and "PUBLIC" both parse; unknown text throws
        // NotSupportedException.
        return status.ToLowerInvariant() switch
        {
            "draft" => ReleaseNotesStatus.Draft,
            "public" => ReleaseNotesStatus.Public,
            _ => throw new NotSupportedException($"The release notes status '{status}' is not supported."),
        };
    }
}
