/*
 * Hub that returns the fixtures granted to the caller. It calls the granted fixtures service with
 * the request's correlation id, maps the result to hub models, and on failure logs it and rethrows
 * a hub failure.
 */
using QuadeTra.LiveStats.Api;
using QuadeTra.LiveStats.Hubs.Fixtures.Extensions;
using QuadeTra.LiveStats.Hubs.Fixtures.Models;
using Microsoft.AspNetCore.SignalR;
using Microsoft.Extensions.Logging;
using System;
using System.Threading.Tasks;

namespace QuadeTra.LiveStats.Hubs.Fixtures;

public sealed class FixturesHub : Hub
{
    private readonly ILogger<FixturesHub> _logger;
    private readonly IGrantedFixturesService _grantedFixturesService;

    public FixturesHub(
        ILogger<FixturesHub> logger,
        IGrantedFixturesService grantedFixturesService)
    {
        _logger = logger;
        _grantedFixturesService = grantedFixturesService;
    }

    /// <summary>
    /// Gets granted fixtures.
    /// </summary>
    public async Task<Match[]> GetGrantedFixtures(RequestMetadata requestMetadata)
    {
        try
        {
            // The service takes the correlation id as a string, so it is converted here.
            var result = await _grantedFixturesService
                .GetGrantedFixturesAsync(
                    requestMetadata.CorrelationId.ToString());

            return result.ToHubModel();
        }
        catch (Exception ex)
        {
            // GetBaseException gives the innermost exception, so the root cause is logged even
            // when it is wrapped.
            _logger.LogError(ex, "{Message} Inner: {InnerMessage}",
                "Failed to get granted fixtures.", ex.GetBaseException().Message);
            throw HubHelper.Failure("Failed to get granted fixtures.", ex);
        }
    }
}
