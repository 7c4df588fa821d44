using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.AutoUpdater.DataContracts
{
    /// <summary>
    /// Class to hold details about packages
    /// </summary>
    [DataContract]
    public class PackageDetails
    {
        /// <summary>
        /// Package type
        /// </summary>
        [DataMember(Name="packageType", IsRequired=true)]
        public PackageType PackageType { get; set; }

        /// <summary>
        /// Package platform
        /// </summary>
        [DataMember(Name="platform", IsRequired=true)]
        public PackagePlatform Platform { get; set; }

        /// <summary>
        /// File size in bytes
        /// </summary>
        [DataMember(Name = "fileSize", IsRequired = true)]
        public Int64 FileSize { get; set; }

        /// <summary>
        /// File name
        /// </summary>
        [DataMember(Name="fileName", IsRequired=true)]
        public string FileName { get; set; }
        
        /// <summary>
        /// Url to download this package from
        /// </summary>
        [DataMember(Name="url", IsRequired=true)]
        public string Url { get; set; }
    }
}
