/*
 * Holds the running application's identity and version, set once in the constructor and read-only
 * afterwards. AutoUpdater compares Version with the service's and passes the whole object to the
 * views and the updater launcher.
 */
using System;

namespace QuadeTra.LiveStats.AutoUpdater.Windows.Client.Model
{
    public class ApplicationDetails
    {
        public String ProductId { get; }
        public String ProductDisplayName { get;  }
        public Guid UpgradeCode { get; }
        public Version Version { get; }
        public String ApplicationDataFolder { get; }

        public ApplicationDetails(String productId, String productDisplayName, Guid upgradeCode, Version version, string applicationDataFolder)
            => (ProductId, ProductDisplayName, UpgradeCode, Version, ApplicationDataFolder)=(productId,productDisplayName, upgradeCode,version, applicationDataFolder);

        /// <summary>
        /// Used in log messages; only ProductId and Version are included.
        /// </summary>
        public override String ToString() => $"ProductId: {ProductId}, Version: {Version}";
    }
}
