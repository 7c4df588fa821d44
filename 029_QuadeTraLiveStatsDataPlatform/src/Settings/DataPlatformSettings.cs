using System;
using System.ComponentModel.DataAnnotations;
using Microsoft.Extensions.Options;

namespace QuadeTra.LiveStats.DataPlatform.Settings;

/// <summary>
/// Identifies the source and sport; HeartbeatSettings inherits these so heartbeats carry the same
/// identity.
/// </summary>
public record DataPlatformSettings
{
    public required string SourceId { get; init; }
    public required int SportId { get; init; }
}

/// <summary>
/// Limits for grouping outgoing messages; a batch is sent when any one of these limits is reached.
/// </summary>
public sealed record BatchingSettings
{
    public required int BatchingMaxMessages { get; init; }
    public required int BatchingMaxBytes { get; init; }
    /// <summary>
    /// Maximum wait in milliseconds before a partial batch is sent, for example 10 sends within 10
    /// ms.
    /// </summary>
    public required int BatchingMaxPublishDelayMilliseconds { get; init; }
}

public sealed record HeartbeatSettings : DataPlatformSettings
{
    /// <summary>
    /// Interval between heartbeats; Expiration is how long a single heartbeat remains valid.
    /// </summary>
    public required TimeSpan Period { get; init; }
    public required TimeSpan Expiration { get; init; }
}

/// <summary>
/// All values are required both at object creation and under data-annotation validation, so an
/// empty or missing value fails options validation.
/// </summary>
public sealed record ClientCredentialsOptions
{
    /// <summary>
    /// A pulsar JWT auth token - obtained by exchanging an oauth2 client credentials grant
    /// </summary>
    [Required]
    public required string Type { get; init; }

    /// <summary>
    /// A client credentials - ClientId used for obtaining the JWT auth token
    /// </summary>
    [Required]
    public required string ClientId { get; init; }

    /// <summary>
    /// A client credentials - ClientSecret used for obtaining the JWT auth token
    /// </summary>
    [Required]
    public required string ClientSecret { get; init; }

    /// <summary>
    /// A client credentials - ClientEmail used for obtaining the JWT auth token
    /// </summary>
    [Required]
    public required string ClientEmail { get; init; }

    /// <summary>
    /// A client credentials - IssuerUrl used for obtaining the JWT auth token
    /// </summary>
    [Required]
    public required string IssuerUrl { get; init; }

    /// <summary>
    /// A client credentials - Audience used for obtaining the JWT auth token
    /// </summary>
    [Required]
    public required string Audience { get; init; }
}
