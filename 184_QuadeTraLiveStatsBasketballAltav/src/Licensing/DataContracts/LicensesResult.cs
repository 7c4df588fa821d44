/*
 * Wraps an array of license base info under the required serialized key "data".
 */
namespace QuadeTra.LiveStats.Basketball.Altavel.Hubs.Licensing.DataContracts
{
    using System.Runtime.Serialization;

    [DataContract]
    public class LicensesResult
    {
         [DataMember(IsRequired = true, Name = "data")]
         public LicenseBaseInfo[] Data { get; set; }
    }
}
