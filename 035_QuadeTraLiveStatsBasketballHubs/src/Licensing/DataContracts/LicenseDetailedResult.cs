/*
 * Wraps one detailed license in a required data member, which the hub leaves null when nothing is
 * active.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Hubs.Licensing.DataContracts
{
    [DataContract]
    public class LicenseDetailedResult
    {
        [DataMember(IsRequired = true, Name = "data")] public LicenseDetailedInfo Data { get; set; }
    }
}
