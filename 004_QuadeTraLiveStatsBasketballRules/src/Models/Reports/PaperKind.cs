/*
 * Paper sizes; EnumMember Value makes the serialized strings letter and a4.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Rulesets.Models.Reports
{
    [DataContract]
    public enum PaperKind
    {
        [EnumMember(Value = "letter")]
        Letter,
        [EnumMember(Value = "a4")]
        A4
    }
}
