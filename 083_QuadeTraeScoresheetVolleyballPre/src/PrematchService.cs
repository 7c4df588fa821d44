/*
 * Fetches a volleyball fixture from the prematch API and turns it into a PrematchData for the
 * scoresheet. GetDataAsync builds the request from configured settings and maps the returned
 * FixtureDto to a GameSetup through AutoMapper. It then changes that setup in place: it tags the
 * scheduled time as UTC, flags starting players from each competitor's lineup and attaches
 * conference and competition statistics per team. These helpers need the mapped setup, so they run
 * after the first mapping. Any failure along the way is logged and rethrown as a PrematchException
 * naming the stream key.
 */
using AutoMapper;
using QuadeTra.eScoresheet.Volleyball.LocalStorage.PreGameData.V2;
using QuadeTra.eScoresheet.Volleyball.Prematch.Extensions;
using QuadeTra.eScoresheet.Volleyball.Prematch.Models;
using QuadeTra.LiveStats.Api.Exceptions;
using QuadeTra.LiveStats.Api.Settings;
using QuadeTra.LiveStats.Prematch.Client.V1;
using QuadeTra.LiveStats.Prematch.Contracts.V1;
using QuadeTra.LiveStats.Prematch.Contracts.V1.Volleyball;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;

using TeamStatisticsDto = QuadeTra.LiveStats.Prematch.Contracts.V1.Common.TeamStatisticsDto;
using PlayerDto = QuadeTra.LiveStats.Prematch.Contracts.V1.Common.PlayerDto;

namespace QuadeTra.eScoresheet.Volleyball.Prematch;

public sealed class PrematchService : IPrematchService
{
    private readonly IPrematchClient _prematchApiClient;
    private readonly IMapper _mapper;
    private readonly ILogger<PrematchService> _logger;
    private readonly IOptions<PrematchSettings> _options;

    public PrematchService(IPrematchClient prematchApiClient,
                           IMapper mapper,
                           ILogger<PrematchService> logger,
                           IOptions<PrematchSettings> options)
    {
        _prematchApiClient = prematchApiClient;
        _mapper = mapper;
        _logger = logger;
        _options = options;
    }

    public async Task<PrematchData> GetDataAsync(string streamKey,
                                                 string correlationId,
                                                 CancellationToken cancellationToken)
    {
        try
        {
            _logger.LogInformation("[{StreamKey}] Calling prematch (correlationId: {CorrelationId})",
                                   streamKey, correlationId);

            // Sport, league and application come from configuration, so only the stream key varies
            // between calls.
            var prematchRequest = new PrematchRequest
                                  {
                                      StreamKey = streamKey,
                                      SportId = _options.Value.SportId,
                                      League = _options.Value.League,
                                      ApplicationId = _options.Value.ApplicationId
                                  };

            var fixtureDto = await _prematchApiClient.GetPrematch<FixtureDto>(prematchRequest, correlationId, cancellationToken)
                                                     .ConfigureAwait(false);
            
            var gameSetup = _mapper.Map<GameSetup>(fixtureDto);
            
            UpdateMatchTime(gameSetup);

            if (fixtureDto.Competitors.IsTeamOneExists())
            {
                SetStarters(gameSetup.TeamOne, fixtureDto.Competitors.GetTeamOne().Lineups);
            }

            if (fixtureDto.Competitors.IsTeamTwoExists())
            {
                SetStarters(gameSetup.TeamTwo, fixtureDto.Competitors.GetTeamTwo().Lineups);
            }

            // Called for both teams without a check, because SetTeamStatistics itself skips a null
            // team.
            SetTeamStatistics(fixtureDto, gameSetup.TeamOne);
            SetTeamStatistics(fixtureDto, gameSetup.TeamTwo);

            // A null fixture Id falls back to the stream key.
            var prematchData = new PrematchData
                               {
                                   FixtureId = fixtureDto.Id ?? streamKey,
                                   Setup = gameSetup
                               };

            return prematchData;
        }
        catch (TaskCanceledException exception)
        {
            // Any TaskCanceledException, including one raised through the cancellation token, is
            // reported with the timeout message.
            _logger.LogError(exception, "Timeout for getting prematch data");
            throw new PrematchException(string.Format(Resources.Error_CouldNotGetDataFromPrematchForGameTimeout, streamKey), exception);
        }
        catch (Exception exception)
        {
            // Every other exception, mapping errors included, is wrapped with the original kept as
            // the inner exception.
            _logger.LogError(exception, "Error while getting prematch data");
            throw new PrematchException(string.Format(Resources.Error_CouldNotGetDataFromPrematchForGame, streamKey), exception);
        }
    }

    /// <summary>
    /// Compares mapped Ids and marks each lineup entry found in the team as a starter. Lineup
    /// entries with no matching player are ignored, and players outside the lineup keep their
    /// mapped IsStarter value. A null team or lineup changes nothing.
    /// </summary>
    private void SetStarters(Team? team, IEnumerable<PlayerDto>? lineup)
    {
        if (lineup is null)
        {
            return;
        }

        foreach (var starter in lineup)
        {
            // If player Ids repeat, only the first matching player is flagged.
            var player = team?.Players.FirstOrDefault(p => p.Id == _mapper.Map<Id>(starter.Id));
            if (player is not null)
            {
                player.IsStarter = true;
            }
        }
    }

    /// <summary>
    /// Copies the first conference entry and the first competition entry whose mapped TeamId equals
    /// the team's Id. If no entry matches, the value set by the mapping stays.
    /// </summary>
    private void SetTeamStatistics(FixtureDto fixture, Team? team)
    {
        if (team is not null)
        {
            var conferenceStatistics = fixture.TeamsConferenceStatistics
                                              .FirstOrDefault(x => team.Id == _mapper.Map<Id>(x.TeamId));
            var competitionStatistics = fixture.TeamsCompetitionStatistics
                                               .FirstOrDefault(x => team.Id == _mapper.Map<Id>(x.TeamId));
            if (conferenceStatistics is not null)
            {
                team.ConferenceStatistics = _mapper.Map<TeamStatistics>(conferenceStatistics);
            }

            if (competitionStatistics is not null)
            {
                team.CompetitionStatistics = _mapper.Map<TeamStatistics>(competitionStatistics);
            }
        }
    }

    private static void UpdateMatchTime(GameSetup? setup)
    {
        if (setup?.Match?.ScheduledTimeUtc is not null)
        {
            // SpecifyKind changes only the Kind and not the clock value, so 14:00 Unspecified
            // becomes 14:00 Utc. The value is therefore taken to be UTC already.
            setup.Match.ScheduledTimeUtc = DateTime.SpecifyKind(setup.Match.ScheduledTimeUtc.Value, DateTimeKind.Utc);
        }
    }
}
