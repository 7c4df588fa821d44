/*
 * Extends the shared periods setup record for football with a nullable half-time length, exposed
 * under the same name "halfTimeLength" to both serializers.
 */
namespace QuadeTra.LiveStats.Prematch.Contracts.V1.Football;

using System.Runtime.Serialization;
using Common = QuadeTra.LiveStats.Prematch.Contracts.V1.Common;
using System.Text.Json.Serialization;

/// <summary>
/// Under DataContract, DataContractSerializer writes only members marked DataMember, so
/// HalfTimeLength needs that attribute alongside JsonPropertyName.
/// </summary>
[DataContract]
public sealed record PeriodsSetupDto : Common.PeriodsSetupDto
{
    /// <summary>
    /// Half time length in ISO 8601 duration
    /// </summary>
    [DataMember(Name = "halfTimeLength")]
    [JsonPropertyName("halfTimeLength")]
    public required TimeSpan? HalfTimeLength { get; init; }
}
