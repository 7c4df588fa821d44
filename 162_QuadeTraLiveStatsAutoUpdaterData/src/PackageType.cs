using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.AutoUpdater.DataContracts
{
    /// <summary>
    /// Types of packages that can be operated on
    /// </summary>
    [DataContract]
    public enum PackageType
    {
        /// <summary>
        /// Unknown type
        /// </summary>
        [EnumMember]
        Unknown = 0,

        /// <summary>
        /// MSI Installer package
        /// </summary>
        [EnumMember]
        Msi = 1,

        /// <summary>
        /// Setup Bundle (like WiX or InstallShield)
        /// </summary>
        [EnumMember]
        Bundle = 2,

        /// <summary>
        /// ZIP file
        /// </summary>
        [EnumMember]
        Zip = 3,

        /// <summary>
        /// The application alone
        /// </summary>
        [EnumMember]
        Application = 4,

        /// <summary>
        /// The application with everything it needs
        /// </summary>
        [EnumMember]
        Full = 5,

        /// <summary>
        /// The bootstrapper that installs the application
        /// </summary>
        [EnumMember]
        BoostrapperForApp = 6,

        /// <summary>
        /// ClickOnce deployment
        /// </summary>
        [EnumMember]
        Clickonce = 7
    }
}
