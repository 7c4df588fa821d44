/*
 * Extends the shared periods setup with an ice-hockey-only half-time break length, written under
 * one key in both formats.
 */
using System;
using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace QuadeTra.LiveStats.Prematch.Contracts.V1.IceHockey;

[DataContract]
public sealed record PeriodsSetupDto : Common.PeriodsSetupDto
{
    [DataMember(Name = "halfTimeBreakLength")]
    [JsonPropertyName("halfTimeBreakLength")]
    public required TimeSpan? HalfTimeBreakLength { get; init; } 
}
