/*
 * Holds application settings bound from JSON by Config.LoadAppConfig; the string properties are
 * nullable, so keys missing from the file stay null.
 */
namespace QuadeTra.LiveStats.Configuration.Configs;

using Application;

public sealed class AppConfig
{
    public string? ApplicationId { get; set; }

    public string? ApplicationDisplayName { get; set; }

    public ApplicationType ApplicationType { get; set; }

    public string? BundleUpgradeCode { get; set; }

    public string? LicenseSource { get; set; }

    public string? LicensingProductId { get; set; }

    public string? ProfileFolder { get; set; }
}
