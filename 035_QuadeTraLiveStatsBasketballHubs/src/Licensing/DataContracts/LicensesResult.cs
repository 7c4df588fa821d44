/*
 * Wraps the LicenseBaseInfo entries sent to clients under the required member name "data".
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Hubs.Licensing.DataContracts
{
    [DataContract]
    public class LicensesResult
    {
        [DataMember(Name = "data", IsRequired = true)]
        public LicenseBaseInfo[] Data { get; set; }
    }
}
