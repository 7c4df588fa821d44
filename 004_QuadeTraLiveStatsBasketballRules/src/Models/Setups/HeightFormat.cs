/*
 * Unit for showing player heights; Centimeters, value 0, is the default.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Rulesets.Models.Setups
{
    [DataContract]
    public enum HeightFormat
    {
        [EnumMember]
        Centimeters,
        [EnumMember]
        Feet
    }
}
