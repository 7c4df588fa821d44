/*
 * Kinds of timeout as a serializable enum, numbered from 0, so Full is the default.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Rulesets.Models.Actions
{
    [DataContract]
    public enum TimeoutSubtype
    {
        [EnumMember]
        Full,
        [EnumMember]
        Short,
        [EnumMember]
        Officials,
        [EnumMember]
        Commercial
    }
}
