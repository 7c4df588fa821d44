/*
 * Common contract for stream-key and user authentication. It covers establishing or refreshing
 * authentication for a stream key, revoking all tokens or only fixture tokens, and reading state,
 * token and permissions.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using QuadeTra.LiveStats.Webapi.Client.Authentication;
using QuadeTra.LiveStats.Webapi.Client.Authentication.Models;

namespace QuadeTra.LiveStats.Authentication;

public interface IAuthenticationService
{
    Task Authenticate(string streamKey, Guid correlationId, CancellationToken cancellationToken);

    Task ReAuthenticate(string streamKey, Guid correlationId, CancellationToken cancellationToken);

    void Revoke();

    void RevokeFixtureTokens();

    bool IsAuthenticated();

    Task<Token> GetToken(Guid correlationId, CancellationToken cancellationToken);

    IReadOnlySet<string> GetPermissions();
}
