/*
 * Contract for reading the active license, one of its matches by stream key, and its
 * configuration.
 */
using QuadeTra.LiveStats.Licensing.Models;

namespace QuadeTra.LiveStats.Licensing.Services;
public interface IActiveLicenseProvider
{
    Models.License? GetActiveLicense();
    Match? GetLicenseMatch(string streamKey);
    LicenseConfig? GetLicenseConfig();
}
