using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.AutoUpdater.DataContracts
{
    /// <summary>
    /// Platforms for a package
    /// </summary>
    [DataContract]
    public enum PackagePlatform
    {
        /// <summary>
        /// Any Platform
        /// </summary>
        [EnumMember]
        Any = 0,

        /// <summary>
        /// X64 Platform
        /// </summary>
        [EnumMember]
        X64 = 1,

        /// <summary>
        /// X86 Platform
        /// </summary>
        [EnumMember]
        X86 = 2
    }
}
