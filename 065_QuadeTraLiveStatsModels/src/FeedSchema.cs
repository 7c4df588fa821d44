/*
 * Lists the feed schemas; data contract serialization writes each member under its name.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Models
{
    [DataContract]
    public enum FeedSchema
    {
        [EnumMember]
        Standardized,
        [EnumMember]
        Msp,
        [EnumMember]
        DomainEvents,
        [EnumMember]
        DataWarehouse
    }
}
