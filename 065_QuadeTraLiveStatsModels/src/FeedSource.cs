/*
 * Two feed sources, each serialized under its member name by the data contract.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Models
{
    [DataContract]
    public enum FeedSource
    {
        [EnumMember]
        LiveStats,
        [EnumMember]
        Isd
    }
}
