/*
 * One name/value entry of a license's options; both are required but may be null.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.ErrorReporting.DataContracts;

[DataContract]
public sealed class LicenseOption
{
    [DataMember(Name = "name")]
    public required string? Name { get; set; }

    [DataMember(Name = "value")]
    public required string? Value { get; set; }
}
