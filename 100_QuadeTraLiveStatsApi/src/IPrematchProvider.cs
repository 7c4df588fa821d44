using System.Threading;
using System.Threading.Tasks;
using QuadeTra.LiveStats.Api.Models;

namespace QuadeTra.LiveStats.Api;

/// <summary>
/// Finds the fixture that a stream key and its pre-match data name.
/// </summary>
public interface IPrematchProvider
{
    Task<string> GetFixtureIdAsync(PrematchContext context, CancellationToken cancellationToken);
}
