/*
 * Pushes game-setup notifications to the clients of GameSetupHub. Every Send and Transmit method
 * wraps one or more client callbacks in a lambda and hands it to the inherited CallOnClients.
 * SendPreMatchTestInformation also attaches to the given pre-match test, so the test's later
 * status changes are raised again as PreMatchTestStatusChanged. The other methods pass their
 * arguments on unchanged or wrapped in a small view model. None of them keeps state between calls.
 */
using System;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Games;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Packets;
using QuadeTra.LiveStats.Basketball.Altavel.Domain;
using QuadeTra.LiveStats.Basketball.Altavel.Hubs.GameSetup.StatisticiansInfo;
using QuadeTra.LiveStats.Basketball.Altavel.Hubs.Infrastructure;
using QuadeTra.LiveStats.Basketball.Altavel.Hubs.TvFeed;
using QuadeTra.LiveStats.PreMatchTests;
using QuadeTra.LiveStats.DataContracts.Packets.VenueVariables;
using QuadeTra.LiveStats.DataContracts.Venues;
using QuadeTra.LiveStats.Domain.Commands;
using QuadeTra.LiveStats.Domain.Events;

namespace QuadeTra.LiveStats.Basketball.Altavel.Hubs.GameSetup
{
    public class GameSetupHubBroadcaster : HubBroadcaster<GameSetupHub, IGameSetupHubClient>
    {
        public GameSetupHubBroadcaster(GameManager gameManager)
            : base(gameManager)
        {
        }

        /// <summary>
        /// Raised with EventArgs.Empty whenever a pre-match test given to
        /// SendPreMatchTestInformation reports a status change. The test itself is not passed on to
        /// subscribers.
        /// </summary>
        public event EventHandler PreMatchTestStatusChanged;

        private void OnPreMatchStatusChanged(PreMatchTest _)
        {
            // Covers the case of no subscribers, where invoking the null delegate would throw a
            // NullReferenceException.
            if (PreMatchTestStatusChanged != null)
            {
                PreMatchTestStatusChanged(this, EventArgs.Empty);
            }
        }

        public void SendPreMatchTestInformation(PreMatchTest preMatchTest)
        {
            // Removing the handler before adding it keeps exactly one handler on a test that is
            // sent more than once. Removing a handler that isn't attached does nothing.
            preMatchTest.TestStatusChanged -= OnPreMatchStatusChanged;

            preMatchTest.TestStatusChanged += OnPreMatchStatusChanged;

            // Each client gets three callbacks in this order: permitted statisticians, then teams
            // setup, then images.
            CallOnClients(c =>
            {
                c.OnStatisticiansSetupStarting(preMatchTest.PermittedStatisticians);

                c.OnTeamsSetupStarting();

                // Each lineup card and each pre-match report becomes an ImageInfoViewModel that
                // keeps only its MIME type and base64 data, in the same order. Array.ConvertAll
                // throws if either array is null.
                c.OnImageSetupForGameStarting(new ImageSetupForGameViewModel
                {
                    LineupCardReports = Array.ConvertAll(preMatchTest.LineupCards, lineupCard =>
                        new ImageInfoViewModel { MimeType = lineupCard.MimeType, Base64ImageData = lineupCard.Base64ImageData }),

                    BeforeTheGameReports = Array.ConvertAll(preMatchTest.PreMatchReports, preMatchReport =>
                        new ImageInfoViewModel { MimeType = preMatchReport.MimeType, Base64ImageData = preMatchReport.Base64ImageData }),
                });
            });
        }

        public void SendPreMatchTestErrorMessage(string errorMessage)
        {
            CallOnClients(c => c.OnGameSetupPreMatchTestErrorMessage(errorMessage));
        }

        public void SendLicensingInformation(string licensingSummary)
        {
            CallOnClients(c => c.OnGameSetupLicensingInformation(licensingSummary));
        }

        public void TransmitPacketToVenue(VenueClockSettingsPacket venueSettingsPacket, bool success)
        {
            CallOnClients(c => c.OnPacketTransmittedToVenue(venueSettingsPacket, success));
        }

        public void TransmitPacketToVenue(GameSettingsPacket gameSettingsPacket, VenueSystemType venueSystemType, bool success)
        {
            CallOnClients(c => c.OnPacketTransmittedToVenue(gameSettingsPacket, venueSystemType, success));
        }

        public void SendTvFeedSettingsChangedNotification(bool isTvFeedEnabled, int tvFeedListenerPort)
        {
            // Built once, outside the lambda, so every client callback receives the same instance.
            var tvFeedSettingsChangedNotificationViewModel = new TvFeedSettingsChangedNotificationViewModel
            {
                IsTvFeedEnabled = isTvFeedEnabled,
                TvFeedListenerPort = tvFeedListenerPort
            };
            CallOnClients(c => c.OnGameSetupTvFeedSettingsChangedNotificationArrived(tvFeedSettingsChangedNotificationViewModel));
        }

        public void SendGameAssessmentInformation(string fixtureId, GamePracticallyFinishedEvent gamePracticallyFinishedEvent)
        {
            CallOnClients(c => c.OnGameAssessmentInfoArrived(fixtureId, gamePracticallyFinishedEvent));
        }
    }
}
