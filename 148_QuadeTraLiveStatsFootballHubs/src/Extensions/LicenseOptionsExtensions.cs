/*
 * Reports whether a named license option is switched on. An option counts as enabled only when its
 * value is "yes" in any letter case. A null array counts as not enabled.
 */
using System.Linq;
using QuadeTra.LiveStats.Licensing.Contracts;
using QuadeTra.LiveStats.Licensing.Models;

namespace QuadeTra.LiveStats.Football.Hubs.Extensions;

internal static class LicenseOptionsExtensions
{
    public static bool Enabled(this LicenseOption[]? licenseOptions, LicenseOptionName licenseOptionName)
    {
        if (licenseOptions is not null)
        {
            var enabledLicenseOptions =
                licenseOptions
                .Where(o => o.Value.ToLower() == "yes")
                .Select(o => o.Name);
        
            // A duplicate name with one "yes" entry is enough to return true.
            return enabledLicenseOptions.Contains(licenseOptionName);
        }

        return false;
    }
}
