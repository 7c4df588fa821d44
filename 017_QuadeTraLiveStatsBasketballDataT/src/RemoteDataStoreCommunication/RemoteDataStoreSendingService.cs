/*
 * Pushes local changes to print settings, report images and the names format to the remote data
 * store for the fixture this instance sends. The constructor subscribes to four events on the
 * printer settings and names format provider, and Dispose removes them. Each handler first drops
 * events for other fixtures and then acts only when the base reports the fixture exists remotely.
 * Fixture data is rebuilt on each send from the stored local game plus print settings, and images
 * travel as separate fixture files.
 */
using System;
using System.Threading;
using QuadeTra.LiveStats.Basketball.DataContracts.Printing;
using QuadeTra.LiveStats.Basketball.DataTransfer.RemoteDataStoreCommunication.MetadataUpdatedHandling;
using QuadeTra.LiveStats.Configuration;
using QuadeTra.LiveStats.LocalStorage.LocalGames;
using QuadeTra.LiveStats.RemoteStorage.Clients;
using QuadeTra.LiveStats.RemoteStorage.Services;
using Microsoft.Extensions.Logging;

namespace QuadeTra.LiveStats.Basketball.DataTransfer.RemoteDataStoreCommunication
{
    public class RemoteDataStoreSendingService : RemoteDataStoreSendingServiceBase, IDisposable
    {
        private readonly IPrinterSettings _printerSettings;
        private readonly INameFormatProvider _nameFormatProvider;

        public RemoteDataStoreSendingService(ILogger<RemoteDataStoreSendingService> logger,
            ILocalGameRepository localGameRepository,
            IMachineIdProvider machineIdProvider,
            IFixtureDataProvider fixtureDataProvider,
            IResilientRemoteDataStoreClient client,
            IEventDataMapper mapper,
            IPrinterSettings printerSettings,
            INameFormatProvider nameFormatProvider) 
            : base(logger, machineIdProvider, fixtureDataProvider, client, mapper, localGameRepository)
        {
            _printerSettings = printerSettings;
            _nameFormatProvider = nameFormatProvider;

            // These subscriptions keep this instance referenced by the shared providers until
            // Dispose detaches them.
            _printerSettings.PrintSettingsSaved += OnPrintSettingsSaved;
            _printerSettings.PrintSettingsLoaded += OnPrintSettingsLoaded;
            _printerSettings.ImageChanged += OnImageChanged;
            _nameFormatProvider.NameFormatUpdated += OnNameFormatUpdated;
        }

        /// <summary>
        /// Sends the settings carried by the event instead of reading them back, using the base
        /// fixture data token.
        /// </summary>
        private void OnPrintSettingsSaved(object sender, PrintSettingsChangedEventArgs args)
        {
            if (FixtureId != args.FixtureId)
            {
                return;
            }

            if (FixtureExistsRemotely)
            {
                SaveFixtureData(GetFixtureData(args.PrintSettings), FixtureDataToken.Token);
            }
        }

        /// <summary>
        /// A null image in the event becomes a deletion of the remote file named by the image
        /// identifier, through the private overload below.
        /// </summary>
        private void OnImageChanged(object sender, ImageChangedEventArgs args)
        {
            if (FixtureId != args.FixtureId)
            {
                return;
            }

            if (FixtureExistsRemotely)
            {
                SaveFixtureFile(args.Image, args.ImageId, FixtureDataToken.Token);
            }
        }

        /// <summary>
        /// Loaded settings take the same path as saved ones, so the remote copy matches what was
        /// loaded for this fixture.
        /// </summary>
        private void OnPrintSettingsLoaded(object sender, PrintSettingsChangedEventArgs args)
        {
            if (FixtureId != args.FixtureId)
            {
                return;
            }

            if (FixtureExistsRemotely)
            {
                SaveFixtureData(GetFixtureData(args.PrintSettings), FixtureDataToken.Token);
            }
        }

        private void OnNameFormatUpdated(object sender, NameFormatUpdatedEventArgs args)
        {
            // Metadata is refreshed only while the fixture exists remotely, is not finalized there
            // and event sending has begun; if any condition fails, the update is dropped silently.
            if (FixtureId != args.FixtureId || !FixtureExistsRemotely || FixtureFinalizedRemotely || !EventsSendingStarted)
            {
                return;
            }

            UpdateFixtureMetadata();
        }

        /// <summary>
        /// Reads the local game from the repository on each call, so application version and
        /// statistician data reflect what is stored when the data is sent.
        /// </summary>
        private string GetFixtureData(PrintSettingsData printSettings)
        {
            return RemoteDataStoreProvider.GetFixtureData(LocalGameRepository.Get(FixtureId), printSettings);
        }

        /// <summary>
        /// Base-class hook that, unlike the event-driven overload, reads the current print settings
        /// for the fixture itself.
        /// </summary>
        protected override string GetFixtureData()
        {
            var printSettings = _printerSettings.GetPrintSettingsData(FixtureId);

            return RemoteDataStoreProvider.GetFixtureData(LocalGameRepository.Get(FixtureId), printSettings);
        }

        /// <summary>
        /// Both report images go out under fixed identifiers; the receiving service reads back
        /// these same names, so renaming one breaks the round trip.
        /// </summary>
        protected override void SaveFixtureFiles(CancellationToken cancellationToken)
        {
            var reportHeader = _printerSettings.GetReportHeader(FixtureId);
            var reportFooter = _printerSettings.GetReportFooter(FixtureId);

            SaveFixtureFile(reportHeader, "ReportHeader", cancellationToken);
            SaveFixtureFile(reportFooter, "ReportFooter", cancellationToken);
        }

        private void SaveFixtureFile(ImageInfo image, string imageId, CancellationToken cancellationToken)
        {
            // With no image, the remote file is removed instead of left in place.
            if (image == null)
            {
                DeleteFixtureFile(imageId, cancellationToken);
                return;
            }

            SaveFixtureFile(imageId, image.Base64, null, cancellationToken);
        }

        /// <summary>
        /// Detaches all four handlers; without this, the providers keep the service alive and its
        /// handlers keep sending for its fixture.
        /// </summary>
        public void Dispose()
        {
            _printerSettings.PrintSettingsSaved -= OnPrintSettingsSaved;
            _printerSettings.PrintSettingsLoaded -= OnPrintSettingsLoaded;
            _printerSettings.ImageChanged -= OnImageChanged;
            _nameFormatProvider.NameFormatUpdated -= OnNameFormatUpdated;
        }
    }
}
