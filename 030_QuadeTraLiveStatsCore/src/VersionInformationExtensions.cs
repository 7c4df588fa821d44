/*
 * Cuts the full version at its first hyphen, so "1.2.3-beta.4" gives "1.2.3" and a version with no
 * hyphen comes back unchanged.
 */
using System;
using QuadeTra.LiveStats.Core.Versioning;

namespace QuadeTra.LiveStats.Core
{
    public static class VersionInformationExtensions
    {
        public static string MajorMinorPatchVersion(this VersionInformation versionInformation)
        {
            return versionInformation.FullVersion.Split('-')[0];
        }
    }
}
