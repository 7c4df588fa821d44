/*
 * A coach entry with a signature and a flag for a captain acting as coach.
 */
namespace QuadeTra.LiveStats.Basketball.ReportingService.Scoresheet.Models.Team;

public sealed class Coach : TeamMember
{
    public bool IsCaptainAsCoach { get; set; }

    /// <summary>
    /// True if name, surname, signature or license digits holds any non-whitespace text, so an
    /// all-blank coach counts as absent.
    /// </summary>
    public bool Exists() => !string.IsNullOrWhiteSpace(Name) || !string.IsNullOrWhiteSpace(Surname) || !string.IsNullOrWhiteSpace(Signature) || !string.IsNullOrWhiteSpace(LicenseLastDigits);

    /// <summary>
    /// Surname followed by first letter of name.
    /// </summary>
    public string Signature { get; set; } = string.Empty;
}
