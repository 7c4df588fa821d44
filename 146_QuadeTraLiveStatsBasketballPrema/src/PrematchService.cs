/*
 * Fetches prematch fixture data for a stream, turns it into a local game setup, and wraps every
 * failure in a PrematchException. GetDataAsync and GetFixtureIdAsync build the same
 * PrematchRequest from the configured sport, league and application ids and call the prematch
 * client. GetDataAsync translates the returned fixture through FixtureTranslator.ToGameSetup,
 * while GetFixtureIdAsync keeps only its id. GetTrainingData skips the client and translates a
 * locally generated fixture under a fresh random id. Both async methods fall back to the stream
 * key when the client returns no fixture.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using QuadeTra.LiveStats.Api;
using QuadeTra.LiveStats.Api.Exceptions;
using QuadeTra.LiveStats.Api.Models;
using QuadeTra.LiveStats.Basketball.Prematch.Models;
using QuadeTra.LiveStats.Basketball.Prematch.Settings;
using QuadeTra.LiveStats.Basketball.Prematch.TrainingGames;
using QuadeTra.LiveStats.Basketball.Prematch.Translators;
using QuadeTra.LiveStats.Prematch.Client.V1;
using QuadeTra.LiveStats.Prematch.Contracts.V1;
using QuadeTra.LiveStats.Prematch.Contracts.V1.Basketball;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;

namespace QuadeTra.LiveStats.Basketball.Prematch
{
    public sealed class PrematchService : IPrematchService, IPrematchProvider
    {
        private readonly IPrematchClient _prematchClient;
        private readonly ILogger<PrematchService> _logger;
        /// <summary>
        /// Settings are read through Value each time a request is built, not once in the
        /// constructor.
        /// </summary>
        private readonly IOptions<PrematchSettings> _options;

        public PrematchService(IPrematchClient prematchClient, ILogger<PrematchService> logger, IOptions<PrematchSettings> options)
        {
            _prematchClient = prematchClient;
            _logger = logger;
            _options = options;
        }

        public async Task<PrematchData> GetDataAsync(string streamKey, string correlationId, CancellationToken cancellationToken)
        {
            try
            {
                _logger.LogInformation("[{StreamKey}] Calling prematch (correlationId: {CorrelationId})", streamKey, correlationId);

                var request = new PrematchRequest
                              {
                                  StreamKey = streamKey,
                                  SportId = _options.Value.SportId,
                                  League = _options.Value.League,
                                  ApplicationId = _options.Value.ApplicationId,
                              };

                // The cancellation token is passed straight to the client, so cancelling it ends
                // the call.
                var prematchResponse = await _prematchClient.GetPrematch<FixtureDto>(request, correlationId, cancellationToken).ConfigureAwait(false);

                // ToGameSetup returns null for a null response, so Setup can be null while
                // FixtureId still falls back to the stream key.
                var gameSetup = prematchResponse.ToGameSetup();
                return new PrematchData
                       {
                           FixtureId = prematchResponse?.Id ?? streamKey,
                           Setup = gameSetup
                       };
            }
            catch (TaskCanceledException timeoutException)
            {
                // Any TaskCanceledException is logged and reported as a timeout, whatever its
                // source. This catch must stay above the general one, which would otherwise handle
                // it first.
                _logger.LogError(timeoutException, "Timeout for getting prematch data");
                throw new PrematchException(string.Format(Resources.Error_CouldNotGetDataFromPrematchForGameTimeout, streamKey), timeoutException);
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Error while getting prematch data");
                // Every other failure, including one thrown by the translation, is wrapped with
                // the stream key in the message.
                throw new PrematchException(string.Format(Resources.Error_CouldNotGetDataFromPrematchForGame, streamKey), ex);
            }
        }

        public PrematchData GetTrainingData(string gameName)
        {
            // The id is created before the try block so the error message can name it. Each call
            // makes a new Guid, so two calls for the same game name get different fixture ids.
            var fixtureId = Guid.NewGuid().ToString();
            try
            {
                var fixtureDto = TrainingGamePreMatchGenerator.GetPreMatch(gameName);
                var gameSetup = fixtureDto.ToGameSetup();
                return new PrematchData
                       {
                           FixtureId = fixtureId,
                           Setup = gameSetup
                       };
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Error while getting training data");
                // Failures from the generator or the translator are wrapped the same way as in
                // GetDataAsync.
                throw new PrematchException(string.Format(Resources.Error_CouldNotGetDataFromPrematchForGame, fixtureId), ex);
            }
        }

        public async Task<string> GetFixtureIdAsync(PrematchContext context, CancellationToken cancellationToken)
        {
            try
            {
                var request = new PrematchRequest
                              {
                                  StreamKey = context.StreamKey,
                                  SportId = _options.Value.SportId,
                                  League = _options.Value.League,
                                  ApplicationId = _options.Value.ApplicationId,
                              };
                // The correlation id comes from the context and is turned into a string here,
                // unlike GetDataAsync, which takes it as a string.
                var prematchResponse = await _prematchClient.GetPrematch<FixtureDto>(request, context.CorrelationId.ToString(), cancellationToken).ConfigureAwait(false);
                // Returns only the id. The fixture is not translated, so translation errors cannot
                // occur in this path.
                return prematchResponse?.Id ?? request.StreamKey;
            }
            catch (TaskCanceledException timeoutException)
            {
                _logger.LogError(timeoutException, "Timeout for getting prematch data for FixtureId.");
                throw new PrematchException(string.Format(Resources.Error_CouldNotGetDataFromPrematchForGameTimeout, context.StreamKey), timeoutException);
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "Error while getting prematch data for FixtureId.");
                throw new PrematchException(string.Format(Resources.Error_CouldNotGetDataFromPrematchForGame, context.StreamKey), ex);
            }
        }
    }
}
