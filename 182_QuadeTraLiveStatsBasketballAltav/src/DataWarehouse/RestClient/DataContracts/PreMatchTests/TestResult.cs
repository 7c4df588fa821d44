/*
 * Outcome of a pre-match test, exchanged as upper-case "PASS" or "FAIL". An unset value reads as
 * Pass, the 0 member.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Altavel.DataWareHouse.RestClient.DataContracts.PreMatchTests
{
    [DataContract]
    public enum TestResult
    {
        [EnumMember(Value = "PASS")]
        Pass,
        [EnumMember(Value = "FAIL")]
        Fail
    }
}
