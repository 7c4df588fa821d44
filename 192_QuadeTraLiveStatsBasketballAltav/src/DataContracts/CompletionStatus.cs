/*
 * Maps the uppercase completion strings onto members for data-contract serialization, with
 * FORFEITAGAINST read into Forfeitagainst; Unspecified, member zero, is the default.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Altavel.TvFeed.DataContracts {
    [DataContract]
    public enum CompletionStatus
    {
        [EnumMember(Value = "")]
        Unspecified,

        [EnumMember(Value = "NOT_COMPLETE")]
        NotComplete,

        [EnumMember(Value = "COMPLETE")]
        Complete,

        [EnumMember(Value = "FORFEIT")]
        Forfeit,

        [EnumMember(Value = "FORFEITAGAINST")]
        Forfeitagainst,
    }
}
