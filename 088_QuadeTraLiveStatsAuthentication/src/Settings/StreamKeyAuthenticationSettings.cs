/*
 * Options for StreamKeyAuthenticationService. Sport, league, support flag and optional application
 * id form each request, and RetryInterval spaces background retries. With Enabled false, the
 * service reports itself authenticated.
 */
using System;

namespace QuadeTra.LiveStats.Authentication.Settings;

public sealed record StreamKeyAuthenticationSettings
{
    public bool Enabled { get; init; }

    public TimeSpan RetryInterval { get; init; }

    public int SportId { get; init; }

    public string League { get; init; }

    public int? ApplicationId { get; init; }

    public bool IsSupport { get; init; }

    public StreamKeyAuthenticationSettings()
    {
        League = string.Empty;
    }
}
