using System;
using System.Threading;
using System.Threading.Tasks;

namespace QuadeTra.LiveStats.Authentication;

/// <summary>
/// Stream key sign-in as the composite service drives it while no user is logged in.
/// </summary>
public interface IStreamKeyAuthenticationService
{
    Task Authenticate(string streamKey, Guid correlationId, CancellationToken cancellationToken);

    Task ReAuthenticate(string streamKey, Guid correlationId, CancellationToken cancellationToken);

    void Revoke();
}
