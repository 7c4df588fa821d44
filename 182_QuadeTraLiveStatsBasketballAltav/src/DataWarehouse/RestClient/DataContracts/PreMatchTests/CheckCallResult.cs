/*
 * Carries the boolean outcome of a check call, read from the key success.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Altavel.DataWareHouse.RestClient.DataContracts.PreMatchTests
{
    // ReSharper disable once ClassNeverInstantiated.Global
    [DataContract]
    public class CheckCallResult
    {
        [DataMember(Name = "success")]
        public bool Success { get; set; }
    }
}
