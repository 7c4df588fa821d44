/*
 * Immutable request description: target URL plus flags that decide the API-key and bearer-token
 * headers.
 */
namespace QuadeTra.LiveStats.Webapi.Client;

public sealed record Command(Uri Url)
{
    public bool IsApiKeyRequired { get; init; }

    public bool IsAuthenticationRequired { get; init; }

    public bool IsAuthenticationOptional { get; init; }
}
