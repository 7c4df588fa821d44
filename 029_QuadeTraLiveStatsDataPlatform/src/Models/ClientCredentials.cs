/*
 * Immutable record bundling two required URIs and a required audience string.
 */
namespace QuadeTra.LiveStats.DataPlatform.Models;

public sealed record ClientCredentials
{
    public required Uri IssuerUri { get; init; }
    public required Uri PrivateKeyDataUri { get; init; }
    public required string Audience { get; init; }
}
