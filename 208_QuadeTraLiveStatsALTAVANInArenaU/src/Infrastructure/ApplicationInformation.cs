/*
 * Gives the application's fixed id and display name, together with a version and a data folder
 * passed in at construction, to any code that depends on IApplicationInformation.
 */
using QuadeTra.LiveStats.ALTAVAN.Compatibility.Infrastructure;
using QuadeTra.LiveStats.Core.Versioning;

namespace QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Infrastructure
{
    /// <summary>
    /// Identity, version and data folder of the In-Arena Utility.
    /// </summary>
    public class ApplicationInformation : IApplicationInformation
    {
        public ApplicationInformation(VersionInformation versionInfo, string dataFolder)
        {
            VersionInfo = versionInfo;
            DataFolder = dataFolder;
        }

        /// <summary>
        /// CreateAutoUpdater passes Id and Name into the updater's ApplicationDetails as the
        /// application's identity.
        /// </summary>
        public string Id => "LiveStats.ALTAVAN.InArenaUtility";

        public string Name => "ALTAVAN LiveStats In-Arena Utility";

        public VersionInformation VersionInfo { get; }

        public string DataFolder { get; }
    }
}
