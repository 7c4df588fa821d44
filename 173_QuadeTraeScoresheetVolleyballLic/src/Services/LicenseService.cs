/*
 * Fetches encrypted licenses from a licensing client, decrypts them for this machine, stores them
 * in a local repository and reports each change through ILicenseNotifier. Stored entities keep the
 * decrypted license JSON, and TranslateLicense rebuilds a License from it on every read, repeating
 * deserialization and match filtering each time. SetActiveLicense clears the first active entity
 * before storing the new one as active, and RefreshActiveLicense reuses that path to download the
 * active license again.
 */
using QuadeTra.eScoresheet.Volleyball.Licensing.Models;
using QuadeTra.eScoresheet.Volleyball.Licensing.Notifiers;
using QuadeTra.eScoresheet.Volleyball.LocalStorage;
using QuadeTra.eScoresheet.Volleyball.LocalStorage.License;
using QuadeTra.eScoresheet.Volleyball.StatsEngine;
using QuadeTra.LiveStats.Configuration;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Licensing.Clients;
using QuadeTra.LiveStats.Licensing.DataContracts;
using QuadeTra.LiveStats.Licensing.Services;
using QuadeTra.LiveStats.LocalStorage.LocalGames;
using QuadeTra.Logging;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Linq;
using System;
using System.Threading.Tasks;
using License = QuadeTra.eScoresheet.Volleyball.Licensing.Models.License;
using LocalGame = QuadeTra.eScoresheet.Volleyball.LocalStorage.LocalGame;

namespace QuadeTra.eScoresheet.Volleyball.Licensing.Services
{
    public class LicenseService : ILicenseService
    {
        private static readonly ILogger Logger = LoggerManager.GetLogger<LicenseService>();

        private readonly ILicenseDeserializer<LicenseBase> _licenseDeserializer;
        private readonly ILicenseNotifier _licenseNotifier;
        private readonly ILicensingClient _licensingClient;
        private readonly ILocalGameRepository<LocalGame> _localGameRepository;
        private readonly IMachineIdProvider _machineIdProvider;
        private readonly ILicenseRepository _repository;

        public LicenseService(
            ILicenseRepository repository,
            ILocalGameRepository<LocalGame> localGameRepository,
            ILicensingClient licensingClient,
            ILicenseDeserializer<LicenseBase> licenseDeserializer,
            ILicenseNotifier licenseNotifier,
            IMachineIdProvider machineIdProvider)
        {
            _repository = repository;
            _localGameRepository = localGameRepository;
            _licensingClient = licensingClient;
            _licenseDeserializer = licenseDeserializer;
            _licenseNotifier = licenseNotifier;
            _machineIdProvider = machineIdProvider;
        }

        /// <summary>
        /// If the repository already holds an entity for this key, the method returns with no
        /// notification. Otherwise the remote fetch may throw KeyNotFoundException before anything
        /// is stored.
        /// </summary>
        public async Task AddLicense(string key)
        {
            Logger.Info("Adding license");
            if (_repository.Get(key) != null)
            {
                return;
            }

            var licenseEntity = await GetRemoteLicenseEntity(key);
            _repository.Store(licenseEntity);
            _licenseNotifier.NotifyLicenseAdded(TranslateLicense(licenseEntity));
        }

        /// <summary>
        /// The fetch runs first, so a missing license leaves the current active license as it was.
        /// Only after a successful fetch is the old license deactivated and the fresh entity stored
        /// as active.
        /// </summary>
        public async Task SetActiveLicense(string key)
        {
            var licenseEntity = await GetRemoteLicenseEntity(key);
            DeactivateLicense();
            licenseEntity.IsActive = true;
            _repository.Store(licenseEntity);
            _licenseNotifier.NotifyActiveLicenseSet(TranslateLicense(licenseEntity));
        }

        public void DeleteLicense(string key)
        {
            Logger.Info("Deleting license");
            _repository.Delete(key);
            _licenseNotifier.NotifyLicenseDeleted(key);
        }

        public void GetActiveLicense()
        {
            var license = GetActiveLicenseFromRepository();
            _licenseNotifier.NotifyActiveLicenseGot(license);
        }

        public void GetAllLicenses()
        {
            var licenses = GetAllLicensesFromRepository();
            _licenseNotifier.NotifyAllLicensesGot(licenses);
        }

        /// <summary>
        /// A null or empty key matches the first active entity under any key; a given key matches
        /// only an active entity stored under that key. For example, key "A" while "B" is active
        /// finds nothing, and the method returns without storing or notifying.
        /// </summary>
        public void DeactivateLicense(string key = null)
        {
            var licenseEntity = GetLicenseEntities()
                .FirstOrDefault(x => x.IsActive && (x.Key == key || string.IsNullOrEmpty(key)));
            if (licenseEntity == null)
            {
                return;
            }

            licenseEntity.IsActive = false;
            _repository.Store(licenseEntity);
            _licenseNotifier.NotifyLicenseDeactivated(licenseEntity.Key);
        }

        /// <summary>
        /// When fetchRemote is true, the stored license code is used as the key to download the
        /// license again; otherwise the stored copy is only reported. If no license is active,
        /// nothing is notified.
        /// </summary>
        public async Task RefreshActiveLicense(bool fetchRemote = true)
        {
            var activeLicense = GetActiveLicenseFromRepository();
            if (activeLicense == null)
            {
                return;
            }

            if (fetchRemote)
            {
                Logger.Info("Refreshing active license");
                await SetActiveLicense(activeLicense.LicenseCode);
            }
            else
            {
                _licenseNotifier.NotifyActiveLicenseGot(activeLicense);
            }
        }

        /// <summary>
        /// Drops matches whose StreamKey equals the FixtureId of a game already in the local game
        /// repository, then sets Court from VenueName on the remaining match objects. For example,
        /// streams "s1" and "s2" with a local game for "s1" return only "s2". Null or empty input
        /// is returned as it is.
        /// </summary>
        private LicensedMatch[] FilterExistingMatchesAndAssignCourt (LicensedMatch[] matches)
        {
            if (matches == null || !matches.Any())
            {
                return matches;
            }

            // The projection is deferred, so Contains below enumerates the fetched game list again
            // for each match.
            var existingMatches = _localGameRepository.GetAll().Select(m => m.FixtureId);

            var filteredMatches = matches
                .Where(m => !existingMatches.Contains(m.StreamKey))
                .ToArray();

            filteredMatches.ForEach(x =>
            {
                x.Court = PreMatchDataTranslator.GetCourtFromVenueName(x.VenueName);
            });
            return filteredMatches;
        }

        private License GetActiveLicenseFromRepository()
        {
            return GetAllLicensesFromRepository().FirstOrDefault(x => x.IsActive);
        }

        private List<License> GetAllLicensesFromRepository()
        {
            return _repository.GetAll()
                .Select(TranslateLicense)
                .ToList();
        }

        /// <summary>
        /// Throws KeyNotFoundException when the client returns null. Decryption uses both the key
        /// and this machine's id, and Data stores the decrypted text, so reads need no decryption.
        /// The entity's Key comes from the decoded license code rather than the key argument, and
        /// LastUpdatedTimeUtc records the fetch time.
        /// </summary>
        private async Task<LicenseEntity> GetRemoteLicenseEntity(string key)
        {
            var licenseEncrypted = await _licensingClient.GetLicenseAsync(key);
            if (licenseEncrypted == null)
            {
                var message = $"License with key {key} was not found.";
                Logger.Error("License was not found.");
                throw new KeyNotFoundException(message);
            }

            var machineId = _machineIdProvider.GetMachineId();
            var licenseData = LicenseDecrypter.Decrypt(licenseEncrypted.LicenseData, key, machineId);
            var licenseDeserialized = _licenseDeserializer.Deserialize(licenseData);
            return new LicenseEntity
            {
                Key = licenseDeserialized.LicenseCode,
                Name = licenseDeserialized.Name,
                Data = licenseData,
                LastUpdatedTimeUtc = DateTime.UtcNow
            };
        }

        private List<LicenseEntity> GetLicenseEntities()
        {
            return _repository.GetAll();
        }

        /// <summary>
        /// The stored entity's IsActive and LastUpdatedTimeUtc replace the values from the JSON,
        /// and Matches is filtered against local games on every call.
        /// </summary>
        private License TranslateLicense(LicenseEntity entity)
        {
            var license = JsonConvert.DeserializeObject<License>(entity.Data);
            license.IsActive = entity.IsActive;
            license.LastUpdatedTimeUtc = entity.LastUpdatedTimeUtc;
            license.Matches = FilterExistingMatchesAndAssignCourt(license.Matches);
            return license;
        }
    }
}
