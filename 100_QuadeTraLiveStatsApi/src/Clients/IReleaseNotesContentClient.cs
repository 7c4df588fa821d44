using System.Threading;
using System.Threading.Tasks;
using QuadeTra.LiveStats.Api.Models;

namespace QuadeTra.LiveStats.Api.Clients;

public interface IReleaseNotesContentClient
{
    /// <summary>
    /// Fetches the release notes held at the content URL; null when the server does not serve them.
    /// </summary>
    Task<ReleaseNotesContent?> GetContentAsync(string contentUrl, CancellationToken cancellationToken = default);
}
