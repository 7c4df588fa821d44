/*
 * Error categories a request can report, serialized as their EnumMember strings such as
 * "KEY_INVALID". An unset value reads as Error, the 0 member.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Altavel.DataWareHouse.RestClient.DataContracts
{
    [DataContract]
    public enum RequestErrorType
    {
        [EnumMember(Value = "ERROR")]
        Error,
        [EnumMember(Value = "KEY_INVALID")]
        KeyInvalid,
        [EnumMember(Value = "NOTFOUND")]
        NotFound,
        [EnumMember(Value = "NOTAUTHORISED")]
        NotAuthorised,
        [EnumMember(Value = "DATA_INVALID")]
        DataInvalid
    }
}
