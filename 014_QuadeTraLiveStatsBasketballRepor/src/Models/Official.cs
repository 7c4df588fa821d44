namespace QuadeTra.LiveStats.Basketball.ReportingService.Scoresheet.Models;

/// <summary>
/// Game official; country, signature and role may all be unset.
/// </summary>
public sealed class Official : Person
{
    public string? CountryCode { get; set; }

    /// <summary>
    ///     Uppercase surname followed by uppercase first letter of their name
    /// </summary>
    public string? Signature { get; set; }

    public OfficialRole? Role { get; set; }
}
