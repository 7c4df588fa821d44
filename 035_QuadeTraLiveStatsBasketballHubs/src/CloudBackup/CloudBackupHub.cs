/*
 * A SignalR hub with two cloud backup calls: one reads a remote game's status and one imports a
 * remote game and takes control of it. Both calls follow the same order: check that the active
 * license allows cloud backup, authenticate the stream key, then call the remote fixture service.
 * A single timeout-bound token covers all the remote work in each call. HubException instances are
 * rethrown unchanged. Any other exception is logged with the stream key and replaced by a
 * HubHelper.Failure carrying a localized message. The status call maps the remote fixture status
 * and its optional metadata into the two data-contract view models below.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using QuadeTra.LiveStats.Authentication;
using QuadeTra.LiveStats.Basketball.Hubs.Properties;
using QuadeTra.LiveStats.Hubs;
using QuadeTra.LiveStats.Licensing.Contracts;
using QuadeTra.LiveStats.Licensing.Services;
using QuadeTra.LiveStats.RemoteStorage.Services;
using Microsoft.AspNetCore.SignalR;
using Microsoft.Extensions.Logging;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Basketball.DataTransfer;
using QuadeTra.LiveStats.RemoteStorage.Models;
using QuadeTra.LiveStats.Licensing.Extensions;

namespace QuadeTra.LiveStats.Basketball.Hubs.CloudBackup
{
    /// <summary>
    /// The hub keeps only injected services and no per-call state, so each method runs on its own.
    /// </summary>
    public sealed class CloudBackupHub : Hub
    {
        private readonly ILogger<CloudBackupHub> _logger;
        private readonly IRemoteFixtureService _service;
        private readonly IActiveLicenseProvider _activeLicenseProvider;
        private readonly IAuthenticationService _authenticationService;

        public CloudBackupHub(ILogger<CloudBackupHub> logger, IRemoteFixtureService service, IActiveLicenseProvider activeLicenseProvider, IAuthenticationService authenticationService)
        {
            _logger = logger;
            _service = service;
            _activeLicenseProvider = activeLicenseProvider;
            _authenticationService = authenticationService;
        }

        public async Task<RemoteGameStatusViewModel> GetRemoteGameStatus(RequestMetadata requestMetadata, string streamKey)
        {
            try
            {
                // The license check runs before authentication, so an unlicensed client never
                // reaches the authentication or remote fixture services; whatever it throws passes
                // through the catch blocks below.
                CheckIfCloudBackupIsAllowed();

                // The remote fixture service takes the correlation id as a string, while
                // authentication receives the original value.
                var correlationId = requestMetadata.CorrelationId.ToString();

                // The token cancels once GetStatusTimeout has elapsed from this point, so the
                // timeout limits authentication and the status fetch together, not each call
                // separately.
                var cancellationSource = new CancellationTokenSource(TimeoutConstants.GetStatusTimeout);

                await _authenticationService.Authenticate(streamKey, requestMetadata.CorrelationId, cancellationSource.Token);

                var fixtureStatus = await _service.GetFixtureStatus(streamKey, correlationId, cancellationSource.Token);

                // GetMetadata can yield null, in which case the status is still returned but its
                // metadata member is null.
                var metadata = fixtureStatus.GetMetadata<Metadata>();

                return new RemoteGameStatusViewModel
                {
                    FixtureId = fixtureStatus.FixtureId,
                    IsGameFinalized = fixtureStatus.IsFinalized,
                    IsGameInProgress = fixtureStatus.IsInProgress,
                    GameExists = fixtureStatus.Exists,
                    IsGameLocked = fixtureStatus.IsLocked,
                    IsGameLockedByThisMachine = fixtureStatus.IsLockedByThisMachine,
                    MetadataViewModel = metadata != null
                                            ? new MetadataViewModel()
                                            {
                                                StatisticianName = metadata.StatisticianName,
                                                CompetitionName = metadata.CompetitionName,
                                                Team1Name = metadata.Team1Name,
                                                Team2Name = metadata.Team2Name,
                                                GameStartTimeUtc = metadata.GameStartTimeUtc
                                            }
                                            : null
                };
            }
            catch (HubException)
            {
                // Rethrowing HubException keeps the client-facing message from inner code rather
                // than replacing it with the generic failure below.
                throw;
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "[{streamKey}] Error when getting remote game status.", streamKey);
                // The exception details go only to the log; the client receives just the localized
                // CannotGetRemoteGameStatus message.
                throw HubHelper.Failure(Resources.CannotGetRemoteGameStatus);
            }
        }

        /// <summary>
        /// Imports the remote game and takes control of it; it returns nothing on success and
        /// reports failure only through exceptions.
        /// </summary>
        public async Task ImportAndTakeOverControl(RequestMetadata requestMetadata, string streamKey)
        {
            _logger.LogInformation("[{streamKey}] [Cloud Backup] Taking control over the game.", streamKey);

            try
            {
                CheckIfCloudBackupIsAllowed();

                var correlationId = requestMetadata.CorrelationId.ToString();

                // Takeover uses its own GameTakeoverTimeout, again shared by authentication and
                // the import.
                var cancellationSource = new CancellationTokenSource(TimeoutConstants.GameTakeoverTimeout);

                await _authenticationService.Authenticate(streamKey, requestMetadata.CorrelationId, cancellationSource.Token);

                // The stream key is passed as both fixture id and stream key, so the remote
                // fixture is identified by the stream key itself.
                await _service.ImportAndTakeOverControl(fixtureId: streamKey, streamKey: streamKey, correlationId, cancellationSource.Token);
            }
            catch (HubException)
            {
                throw;
            }
            catch (Exception ex)
            {
                _logger.LogError(ex, "[{streamKey}] Error importing game for cloud back up.", streamKey);
                throw HubHelper.Failure(Resources.CannotOpenGameForCloudBackup);
            }
        }

        /// <summary>
        /// Throws a HubHelper.Failure when the active license lacks the AllowCloudBackup option;
        /// otherwise it does nothing.
        /// </summary>
        private void CheckIfCloudBackupIsAllowed()
        {
            if (!_activeLicenseProvider.GetActiveLicense().Allow(LicenseOptionName.AllowCloudBackup))
            {
                throw HubHelper.Failure(Resources.ActiveLicenseDoesNotAllowCloudBackup);
            }
        }
    }

    /// <summary>
    /// Game details sent inside the status; each member is serialized under the lowercase camel
    /// name given in its DataMember attribute.
    /// </summary>
    [DataContract]
    public class MetadataViewModel
    {
        [DataMember(Name = "statisticianName")]
        public string StatisticianName { get; set; }

        [DataMember(Name = "gameStartTimeUtc")]
        public DateTime? GameStartTimeUtc { get; set; }

        [DataMember(Name = "team1Name")]
        public string Team1Name { get; set; }

        [DataMember(Name = "team2Name")]
        public string Team2Name { get; set; }

        [DataMember(Name = "competitionName")]
        public string CompetitionName { get; set; }
    }

    /// <summary>
    /// Status payload returned by GetRemoteGameStatus; the flags are copied directly from the
    /// remote fixture status.
    /// </summary>
    [DataContract]
    public class RemoteGameStatusViewModel
    {
        [DataMember(Name = "fixtureId")]
        public string FixtureId { get; set; }

        [DataMember(Name = "isGameInProgress")]
        public bool IsGameInProgress { get; set; }

        [DataMember(Name = "isGameFinalized")]
        public bool IsGameFinalized { get; set; }

        [DataMember(Name = "isGameLocked")]
        public bool IsGameLocked { get; set; }

        [DataMember(Name = "isGameLockedByThisMachine")]
        public bool IsGameLockedByThisMachine { get; set; }

        [DataMember(Name = "gameExists")]
        public bool GameExists { get; set; }

        [DataMember(Name = "metadata")]
        public MetadataViewModel MetadataViewModel { get; set; }
    }
}
