/*
 * Two publication states, serialized as draft and public.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.ReleaseNotes.Contracts.V1;

[DataContract]
public enum ReleaseNotesStatus
{
    [EnumMember(Value = "draft")]
    Draft = 0,

    [EnumMember(Value = "public")]
    Public = 1,
}
