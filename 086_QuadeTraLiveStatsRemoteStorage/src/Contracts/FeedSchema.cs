/*
 * Feed schemas; data contract serialization writes each one as its EnumMember string, such as
 * "msp" for Msp, not as its C# name.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.RemoteStorage.Contracts;

[DataContract]
public enum FeedSchema
{
    [EnumMember(Value = "standardized")]
    Standardized,

    [EnumMember(Value = "msp")]
    Msp,

    [EnumMember(Value = "domainEvents")]
    DomainEvents,

    [EnumMember(Value = "dataWarehouse")]
    DataWarehouse,
}
