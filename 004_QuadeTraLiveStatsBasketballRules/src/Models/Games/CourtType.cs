/*
 * Court layouts with explicit values 0 to 2, so FibaDefault is what an unset field holds.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Rulesets.Models.Games
{
    [DataContract]
    public enum CourtType
    {
        [EnumMember]
        FibaDefault = 0,
        [EnumMember]
        AltavanDefault = 1,
        [EnumMember]
        Altavan3PtLineExtended = 2
    }
}
