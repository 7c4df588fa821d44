/*
 * Selects centimeters or feet for heights; Centimeters is 0 and so the default.
 */
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Domain;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Hubs.Match.Configuration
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
