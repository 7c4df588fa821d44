/*
 * Enumerates how a competitor's match ended, mapped to upper-case wire strings by EnumMember.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Altavel.DataWareHouse.RestClient.DataContracts
{
    [DataContract]
    public enum CompletionStatus
    {
        [EnumMember(Value = "NOT_COMPLETE")]
        NotComplete,

        [EnumMember(Value = "COMPLETE")]
        Complete,

        [EnumMember(Value = "FORFEIT")]
        Forfeit,

        /// <summary>
        /// The wire string FORFEITAGAINST has no underscore.
        /// </summary>
        [EnumMember(Value = "FORFEITAGAINST")]
        Forfeitagainst
    }
}
