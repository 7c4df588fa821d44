/*
 * Prematch providers with explicit values 1 and 2; zero names no member.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Models
{
    [DataContract]
    public enum PrematchProvider
    {
        [EnumMember]
        FixturesApi = 1,
        [EnumMember]
        StatsEngine = 2
    }
}
