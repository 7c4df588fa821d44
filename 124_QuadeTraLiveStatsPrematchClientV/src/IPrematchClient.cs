/*
 * Declares the prematch data operations a caller can await: two fetch one fixture typed by the
 * caller, two return paged fixture lists, and each takes an optional correlation id and
 * cancellation token.
 */
using System.Threading;
using System.Threading.Tasks;
using QuadeTra.LiveStats.Prematch.Contracts.V1;
using QuadeTra.LiveStats.Prematch.Contracts.V1.Common;
using QuadeTra.LiveStats.Prematch.Contracts.V1.Fixtures;
using MatchDto = QuadeTra.LiveStats.Prematch.Contracts.V1.Fixtures.MatchDto;

namespace QuadeTra.LiveStats.Prematch.Client.V1
{
    public interface IPrematchClient
    {
        /// <summary>
        /// The caller picks the concrete fixture type to deserialize into; it must derive from
        /// FixtureDto.
        /// </summary>
        Task<TFixtureDto> GetPrematch<TFixtureDto>(PrematchRequest request, string correlationId = null, CancellationToken cancellationToken = default) where TFixtureDto : FixtureDto;

        Task<PagedFixturesSearchResponse<MatchDto>> SearchFixturesAsync(FixturesSearchRequest request, string? correlationId = null, CancellationToken cancellationToken = default);

        Task<TFixtureDto> GetFixturesPrematch<TFixtureDto>(long fixtureId, int sportId, string league, int applicationId, string? correlationId = null, CancellationToken cancellationToken = default) where TFixtureDto : FixtureDto;

        /// <summary>
        /// Takes the base search request type rather than FixturesSearchRequest, and returns
        /// granted-match entries.
        /// </summary>
        Task<PagedFixturesSearchResponse<GrantedMatchDto>> GetGrantedFixturesAsync(FixturesSearchRequestBase request, string? correlationId = null, CancellationToken cancellationToken = default);
    }
}
