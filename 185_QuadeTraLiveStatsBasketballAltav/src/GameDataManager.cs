/*
 * Fronts the local repository for licences, games, settings, print and TV feed settings and
 * publish status, and adds one in-memory test game copied from a real fixture. Most calls pass
 * straight to the repository. Fixture-keyed calls first check whether the id belongs to the
 * current test game; if it does, the data comes from the TestGame object and the in-memory event
 * store instead. CreateTestGame copies a fixture under a fresh GUID id and replaces any earlier
 * test game. DeleteGame clears either the test game or a real fixture's stored events, game
 * record, TV feed settings and print settings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Printing;
using QuadeTra.LiveStats.Basketball.Altavel.LocalStorage.ApplicationSettings;
using QuadeTra.LiveStats.Basketball.Altavel.LocalStorage.Licenses;
using QuadeTra.LiveStats.Basketball.Altavel.LocalStorage.LocalGames;
using QuadeTra.LiveStats.Basketball.Altavel.LocalStorage.Printing;
using QuadeTra.LiveStats.Basketball.Altavel.LocalStorage.Publishing;
using QuadeTra.LiveStats.Basketball.Altavel.LocalStorage.TvFeed;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Core.Translators;
using QuadeTra.LiveStats.DataContracts.Events;
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Domain.Events;
using Event = QuadeTra.LiveStats.DataContracts.Events.Event;

namespace QuadeTra.LiveStats.Basketball.Altavel.LocalStorage
{
    public class GameDataManager : IGameDataManager
    {
        private readonly ILocalRepository repo;
        /// <summary>
        /// Events of real fixtures; read when copying a fixture into a test game and cleared by
        /// DeleteGame.
        /// </summary>
        private readonly IEventStore eventStore;
        /// <summary>
        /// Holds only the test game's events, stored under its generated fixture id.
        /// </summary>
        private readonly IEventStore inMemoryEventStore;
        private readonly ITwoWayTranslator<Event, EventDto> eventTranslator;

        /// <summary>
        /// The single test game, or null when there is none; every fixture-keyed method tests ids
        /// against it.
        /// </summary>
        private TestGame testGame;

        public GameDataManager(ILocalRepository repo, IEventStore eventStore, IEventStore inMemoryEventStore, ITwoWayTranslator<Event, EventDto> eventTranslator)
        {
            Guard.ArgumentNotNull(repo, nameof(repo));
            Guard.ArgumentNotNull(eventStore, nameof(eventStore));
            Guard.ArgumentNotNull(inMemoryEventStore, nameof(inMemoryEventStore));

            this.repo = repo;
            this.eventStore = eventStore;
            this.inMemoryEventStore = inMemoryEventStore;
            this.eventTranslator = eventTranslator;
        }

        public void AddLicense(License license)
        {
            repo.AddLicense(license);
        }

        IEnumerable<License> ILicenseRepository.GetAllLicenses()
        {
            return repo.GetAllLicenses();
        }

        public License GetActiveLicense()
        {
            return repo.GetActiveLicense();
        }

        License ILicenseRepository.GetLicense(string licenseKey)
        {
            return repo.GetLicense(licenseKey);
        }

        public void SetActiveLicense(License license)
        {
            repo.SetActiveLicense(license);
        }

        public License GetPersonalLicense()
        {
            return repo.GetPersonalLicense();
        }

        public void EditLicense(string key, License data)
        {
            repo.EditLicense(key, data);
        }

        public void DeleteLicense(string key)
        {
            repo.DeleteLicense(key);
        }

        public string GetMachineId()
        {
            return repo.GetMachineId();
        }

        LocalGame[] ILocalGamesRepository.GetAllGames()
        {
            return repo.GetAllGames();
        }

        /// <summary>
        /// A test game's metadata is served from memory and never read from the repository.
        /// </summary>
        LocalGame ILocalGamesRepository.GetGame(string fixtureId)
        {
            if (!IsTestGame(fixtureId))
            {
                return repo.GetGame(fixtureId);
            }

            return testGame.GameMetadata;
        }

        /// <summary>
        /// Saving a test game only replaces its in-memory metadata, so the change is gone once the
        /// test game is deleted or replaced.
        /// </summary>
        public void StoreGame(LocalGame game)
        {
            if (!IsTestGame(game.FixtureId))
            {
                repo.StoreGame(game);
                return;
            }

            testGame.GameMetadata = game;
        }

        /// <summary>
        /// Does nothing for the test game; DeleteGame is what discards it.
        /// </summary>
        void ILocalGamesRepository.RemoveGame(string fixtureId)
        {
            if (!IsTestGame(fixtureId))
            {
                repo.RemoveGame(fixtureId);
            }
        }

        public string Get(ApplicationSettingType settingType, string defaultValue = "")
        {
            return repo.Get(settingType, defaultValue);
        }

        public void Store(ApplicationSettingType settingType, string value)
        {
            repo.Store(settingType, value);
        }

        public FixturePrintAndReportSettings GetFixturePrintSettings(string fixtureId)
        {
            if (!IsTestGame(fixtureId))
            {
                return repo.GetFixturePrintSettings(fixtureId);
            }

            return testGame.GamePrintSettings;
        }

        /// <summary>
        /// As with StoreGame, a test game's print settings live only on the TestGame object.
        /// </summary>
        public void StoreFixturePrintSettings(string fixtureId, FixturePrintAndReportSettings settings)
        {
            if (!IsTestGame(fixtureId))
            {
                repo.StoreFixturePrintSettings(fixtureId, settings);
            }
            else
            {
                testGame.GamePrintSettings = settings;
            }
        }

        public void RemoveFixturePrintSettings(string fixtureId)
        {
            if (!IsTestGame(fixtureId))
            {
                repo.RemoveFixturePrintSettings(fixtureId);
            }
        }

        /// <summary>
        /// For the test game, returns the original fixture's settings with IsOn forced to true, or
        /// new switched-on settings on port 7677 under the test id if the original has none.
        /// Settings taken from the repository keep the original fixture's id.
        /// </summary>
        FixtureTvFeedSettings ITvFeedSettingsRepository.GetTvFeedSettings(string fixtureId)
        {
            if (IsTestGame(fixtureId))
            {
                var originalGameTvFeedSettings = repo.GetTvFeedSettings(testGame.OriginalFixtureId);

                if (originalGameTvFeedSettings == null)
                {
                    originalGameTvFeedSettings = new FixtureTvFeedSettings(fixtureId, true, 7677);
                }
                else
                {
                    originalGameTvFeedSettings.IsOn = true;
                }

                return originalGameTvFeedSettings;
            }

            return repo.GetTvFeedSettings(fixtureId);
        }

        void ITvFeedSettingsRepository.RemoveTvFeedSettings(string fixtureId)
        {
            if (!IsTestGame(fixtureId))
            {
                repo.RemoveTvFeedSettings(fixtureId);
            }
        }

        /// <summary>
        /// Ignored for the test game, so its feed settings always come from GetTvFeedSettings
        /// above.
        /// </summary>
        public void StoreTvFeedSettings(string fixtureId, bool isOn, int portNumber)
        {
            if (!IsTestGame(fixtureId))
            {
                repo.StoreTvFeedSettings(fixtureId, isOn, portNumber);
            }
        }

        public FixturePublishStatus[] GetAllFixturePublishStatuses()
        {
            return repo.GetAllFixturePublishStatuses();
        }

        public void RemoveFixturePublishStatus(string fixtureId)
        {
            repo.RemoveFixturePublishStatus(fixtureId);
        }

        public int? GetLastAcknowledgedMessageId(string fixtureId)
        {
            return repo.GetLastAcknowledgedMessageId(fixtureId);
        }

        public void UpdateLastAcknowledgedMessageId(string fixtureId, int lastAcknowledgedMessageId)
        {
            repo.UpdateLastAcknowledgedMessageId(fixtureId, lastAcknowledgedMessageId);
        }

        /// <summary>
        /// With no test game the left side is null, so any non-null id gives false.
        /// </summary>
        public bool IsTestGame(string fixtureId)
        {
            return testGame?.FixtureId == fixtureId;
        }

        /// <summary>
        /// For a real fixture, also removes the game record, TV feed settings and print settings,
        /// but leaves its publish status in place.
        /// </summary>
        public void DeleteGame(string fixtureId)
        {
            if (IsTestGame(fixtureId))
            {
                inMemoryEventStore.Delete(fixtureId);

                testGame = null;
            }
            else
            {
                eventStore.Delete(fixtureId);

                repo.RemoveGame(fixtureId);
                repo.RemoveTvFeedSettings(fixtureId);
                repo.RemoveFixturePrintSettings(fixtureId);
            }
        }

        /// <summary>
        /// Any current test game is deleted first, while testGame still points at it, so that
        /// DeleteGame sends its id down the test-game branch. The source metadata, print settings
        /// and events are read from the repository and persistent store. The events are re-keyed to
        /// the new GUID id and put in the in-memory store. The returned id is what callers pass to
        /// all later test game calls.
        /// </summary>
        public string CreateTestGame(string fromFixtureId)
        {
            if (testGame != null)
            {
                DeleteGame(testGame.FixtureId);
            }

            testGame = new TestGame(fromFixtureId, ((ILocalGamesRepository) repo).GetGame(fromFixtureId),
                repo.GetFixturePrintSettings(fromFixtureId));

            IReadOnlyCollection<Event> events = eventStore.Load(fromFixtureId);
            var modifiedEvents = SetFixtureId(events, testGame.FixtureId);
            inMemoryEventStore.Store(testGame.FixtureId, modifiedEvents);

            return testGame.FixtureId;
        }

        /// <summary>
        /// Maps a test game id back to its source fixture; any other id comes back unchanged.
        /// </summary>
        public string GetOriginalFixtureId(string fixtureId)
        {
            if(IsTestGame(fixtureId)) {
                return testGame.OriginalFixtureId;
            }

            return fixtureId;
        }

        /// <summary>
        /// Sets each event's fixture id by translating it to a DTO, changing the id there and
        /// translating back; events keep their input order.
        /// </summary>
        private Event[] SetFixtureId(IEnumerable<Event> events, string fixtureId) {
            List<Event> result = new List<Event>();

            foreach(var e in events) {
                EventDto dto = eventTranslator.ToTarget(e);
                dto.FixtureId = fixtureId;
                result.Add(eventTranslator.ToSource(dto));
            }

            return result.ToArray();
        }

        /// <summary>
        /// Snapshot of a fixture used as the test game. The constructor creates a new GUID id and
        /// writes it into the LocalGame passed in, so that object is changed in place. A null
        /// LocalGame or null print settings is replaced by a new one.
        /// </summary>
        private class TestGame
        {
            public string FixtureId { get; }

            public string OriginalFixtureId { get; }

            public LocalGame GameMetadata { get; set; }

            public FixturePrintAndReportSettings GamePrintSettings { get; set; }

            public TestGame(string originalFixtureId, LocalGame gameMetadata, FixturePrintAndReportSettings gamePrintSettings)
            {
                OriginalFixtureId = originalFixtureId;

                FixtureId = Guid.NewGuid().ToString();

                LocalGame localGame = gameMetadata;
                if (gameMetadata == null)
                {
                    localGame = new LocalGame {FixtureId = FixtureId};
                }
                else
                {
                    localGame.FixtureId = FixtureId;
                }
                GameMetadata = localGame;

                GamePrintSettings = gamePrintSettings ?? new FixturePrintAndReportSettings();
            }
        }
    }
}
