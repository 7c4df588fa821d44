/*
 * One entry of a license's "licenseOptions" array: a name read through LicenseOptionName's
 * converter and a value kept as raw text for callers to interpret.
 */
using System.Runtime.Serialization;
using Newtonsoft.Json;
using QuadeTra.LiveStats.Core.Serialization;

namespace QuadeTra.LiveStats.Licensing.DataContracts
{
    [DataContract]
    public sealed class LicenseOption
    {
        /// <summary>
        /// Option name.
        /// </summary>
        [DataMember(Name = "name")]
        public LicenseOptionName Name { get; set; }

        /// <summary>
        /// Option value.
        /// </summary>
        [DataMember(Name = "value")]
        public string Value { get; set; }
    }
}
