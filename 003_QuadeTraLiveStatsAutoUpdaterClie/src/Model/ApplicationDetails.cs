using System;

namespace QuadeTra.LiveStats.AutoUpdater.Client.Model
{
    /// <summary>
    /// Provides information about the application
    /// </summary>
    public class ApplicationDetails
    {
        /// <summary>
        /// Gets the product identifier. This value is used when retrieving auto-update package versions.
        /// </summary>
        public string ProductId { get; }
        /// <summary>
        /// Gets the product display name. This value is used when displaying information to user.
        /// </summary>
        public string ProductDisplayName { get; }
        /// <summary>
        /// Gets the installed version of MSI.
        /// </summary>
        public Guid UpgradeCode { get; }
        /// <summary>
        /// Gets the installed version of the application.
        /// </summary>
        public Version Version { get; }
        /// <summary>
        /// Gets or sets the release version of the application.
        /// </summary>
        public string ReleaseVersion { get; set; }
        /// <summary>
        /// Gets the locaiton of where the application can store data.
        /// Examples of what this parameter should be set to are:
        /// * C:\ProgramData\QuadeTra\EventTagger
        /// * C:\ProgramData\QuadeTra\OptaCapture
        /// </summary>
        public string ApplicationDataFolder { get; }
        /// <summary>
        /// Gets or sets the fully qualified path to .exe file of the application.
        /// </summary>
        public string ApplicationExePath { get; set; }

        /// <summary>
        /// Initializes an instance of <see cref="ApplicationDetails"/>.
        /// </summary>
        /// <param name="productId">Auto-update product id.</param>
        /// <param name="productDisplayName">Auto-update product display name.</param>
        /// <param name="upgradeCode">Installed version of MSI</param>
        /// <param name="version">Version of the application</param>
        /// <param name="applicationDataFolder">Folder where the application can read and write application data.</param>
        public ApplicationDetails(string productId, string productDisplayName, Guid upgradeCode, Version version, string applicationDataFolder)
        {
            // Only these five values are set here. ReleaseVersion and ApplicationExePath stay null
            // until a caller assigns them after construction.
            ProductId = productId;
            ProductDisplayName = productDisplayName;
            UpgradeCode = upgradeCode;
            Version = version;
            ApplicationDataFolder = applicationDataFolder;
        }

        public override string ToString()
        {
            return $"ProductId: {ProductId}, Version: {Version}";
        }
    }
}
