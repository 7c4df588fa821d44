/*
 * Fetches the fixtures granted to this application for one sport. It builds a search request from
 * the configured sport and application ids and passes it, with the caller's correlation id and
 * cancellation token, straight to the prematch client.
 */
using System.Threading;
using System.Threading.Tasks;
using QuadeTra.LiveStats.Api.Settings;
using FixturesV1 = QuadeTra.LiveStats.Prematch.Contracts.V1.Fixtures;
using PrematchClientV1 = QuadeTra.LiveStats.Prematch.Client.V1;
using Microsoft.Extensions.Options;

namespace QuadeTra.LiveStats.Api;

public sealed class GrantedFixturesService(IOptions<GrantedFixturesSettings> options, PrematchClientV1.IPrematchClient prematchClient) : IGrantedFixturesService
{
    private readonly IOptions<GrantedFixturesSettings> _options = options;
    private readonly PrematchClientV1.IPrematchClient _prematchClient = prematchClient;

    public Task<FixturesV1.PagedFixturesSearchResponse<FixturesV1.GrantedMatchDto>> GetGrantedFixturesAsync(string? correlationId = null, CancellationToken cancellationToken = default)
    {
        // Options are read on each call, so the ids come from the options' current value. No
        // paging or filter fields are set beyond these two.
        var request = new FixturesV1.FixturesSearchRequestBase
        {
            SportId = _options.Value.SportId,
            ApplicationId = _options.Value.ApplicationId
        };
        return _prematchClient.GetGrantedFixturesAsync(request, correlationId, cancellationToken);
    }
}
