using System.Threading;
using System.Threading.Tasks;
using FixturesV1 = QuadeTra.LiveStats.Prematch.Contracts.V1.Fixtures;

namespace QuadeTra.LiveStats.Api;

/// <summary>
/// The fixtures this application is granted for its sport.
/// </summary>
public interface IGrantedFixturesService
{
    Task<FixturesV1.PagedFixturesSearchResponse<FixturesV1.GrantedMatchDto>> GetGrantedFixturesAsync(string? correlationId = null,
        CancellationToken cancellationToken = default);
}
