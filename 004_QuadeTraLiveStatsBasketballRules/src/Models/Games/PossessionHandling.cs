/*
 * Possession rule schemes; None is 2, so an unset field defaults to Fiba, not None.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Rulesets.Models.Games
{
    [DataContract]
    public enum PossessionHandling
    {
        [EnumMember]
        Fiba,
        [EnumMember]
        Meltania,
        [EnumMember]
        None
    }
}
