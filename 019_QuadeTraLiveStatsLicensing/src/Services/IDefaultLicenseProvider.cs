/*
 * Contract that resolves a license from an optional key and name.
 */
using QuadeTra.LiveStats.Licensing.Models;

namespace QuadeTra.LiveStats.Licensing.Services;
public interface IDefaultLicenseProvider
{
    Models.License? GetLicense(string? licenseKey, string? licenseName);
}
