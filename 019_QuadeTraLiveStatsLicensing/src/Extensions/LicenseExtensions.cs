/*
 * Allow grants an option only when the license's first option with that name has Value "yes" in
 * any case. A null license or a missing option denies it.
 */
using System.Linq;
using QuadeTra.LiveStats.Licensing.Contracts;
using QuadeTra.LiveStats.Licensing.Models;

namespace QuadeTra.LiveStats.Licensing.Extensions;
public static class LicenseExtensions
{
    public static bool Allow(this Models.License? license, LicenseOptionName licenseOptionName)
    {
        var result = license?.LicenseOptions.FirstOrDefault(s => s.Name == licenseOptionName)?.Value.ToLower() == "yes" || false;
        return result;
    }
}
