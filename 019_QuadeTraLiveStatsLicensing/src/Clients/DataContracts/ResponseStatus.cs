/*
 * Declared wire strings "ERROR" and "SUCCESS". Error is the zero value, so a missing status reads
 * as failure.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Licensing.Clients.DataContracts
{
    [DataContract]
    internal enum ResponseStatus
    {
        [EnumMember(Value = "ERROR")]
        Error,

        [EnumMember(Value = "SUCCESS")]
        Success
    }
}
