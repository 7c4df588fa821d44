/*
 * Wraps a detailed license under a "data" member; Data stays null when no license is active.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Altavel.Hubs.Licensing.DataContracts
{
    [DataContract]
    public class LicenseDetailedResult
    {
        [DataMember(IsRequired = true, Name = "data")]
        public LicenseDetailedInfo Data { get; set; }
    }
}
