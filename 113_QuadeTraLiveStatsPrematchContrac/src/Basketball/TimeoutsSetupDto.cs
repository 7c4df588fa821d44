using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace QuadeTra.LiveStats.Prematch.Contracts.V1.Basketball;

/// <summary>The Basketball Timeouts setup.</summary>
[DataContract]
public sealed record TimeoutsSetupDto
{
    /// <summary>Gets how the timeouts are given.</summary>
    [DataMember(Name = "timeoutsStyle")]
    [JsonPropertyName("timeoutsStyle")]
    public required string TimeoutsStyle { get; init; }

    /// <summary>Gets the number of full timeouts given each quarter.</summary>
    [DataMember(Name = "timeoutsPeriod1")]
    [JsonPropertyName("timeoutsPeriod1")]
    public required int? TimeoutsPeriod1 { get; init; }

    /// <summary>Gets the number of full timeouts given each quarter.</summary>
    [DataMember(Name = "timeoutsPeriod2")]
    [JsonPropertyName("timeoutsPeriod2")]
    public required int? TimeoutsPeriod2 { get; init; }

    /// <summary>Gets the number of full timeouts given each quarter.</summary>
    [DataMember(Name = "timeoutsPeriod3")]
    [JsonPropertyName("timeoutsPeriod3")]
    public required int? TimeoutsPeriod3 { get; init; }

    /// <summary>Gets the number of full timeouts given each quarter.</summary>
    [DataMember(Name = "timeoutsPeriod4")]
    [JsonPropertyName("timeoutsPeriod4")]
    public required int? TimeoutsPeriod4 { get; init; }

    /// <summary>Gets the number of full timeouts given in the first period of the game.</summary>
    [DataMember(Name = "timeoutsHalf1")]
    [JsonPropertyName("timeoutsHalf1")]
    public required int? TimeoutsHalf1 { get; init; }

    /// <summary>Gets the number of full timeouts given in the second period of the game.</summary>
    [DataMember(Name = "timeoutsHalf2")]
    [JsonPropertyName("timeoutsHalf2")]
    public required int? TimeoutsHalf2 { get; init; }

    /// <summary>Gets the number of full timeouts given in overtime.</summary>
    [DataMember(Name = "timeoutsExtraTime")]
    [JsonPropertyName("timeoutsExtraTime")]
    public required int? TimeoutsExtraTime { get; init; }

    /// <summary>Gets the permission to take additional full timeouts.</summary>
    [DataMember(Name = "timeoutsAllowed")]
    [JsonPropertyName("timeoutsAllowed")]
    public required string TimeoutsAllowed { get; init; }
}
