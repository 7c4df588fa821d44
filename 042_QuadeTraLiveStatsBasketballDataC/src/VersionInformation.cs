/*
 * Mutable holder for an application's release and full version strings, build Version, optional
 * UTC build time and commit.
 */
using System;

namespace QuadeTra.LiveStats.Basketball.DataContracts
{
    public class VersionInformation
    {
        public string ReleaseVersion { get; set; }
        public string FullVersion { get; set; }
        public Version BuildVersion { get; set; }
        public DateTime? BuildTimestampUtc { get; set; }
        public string Commit { get; set; }
    }
}
