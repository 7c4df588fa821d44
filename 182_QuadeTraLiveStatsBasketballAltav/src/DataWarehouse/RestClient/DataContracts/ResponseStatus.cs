/*
 * Outcome of a request, written as lower-case "failure" or "success". Failure is 0, so an unset
 * status reads as failure.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Altavel.DataWareHouse.RestClient.DataContracts
{
    [DataContract]
    public enum ResponseStatus
    {
        [EnumMember(Value = "failure")]
        Failure,
        [EnumMember(Value = "success")]
        Success
    }
}
