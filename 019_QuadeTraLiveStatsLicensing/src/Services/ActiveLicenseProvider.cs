/*
 * Resolves the active license from the repository. Personal licenses are built fresh by the
 * default provider; others are parsed by the data provider and cached in _cache, keyed by the
 * exact stored license text, so GetActiveLicense and GetLicenseMatch share one parse until that
 * text changes. GetActiveLicense drops matches already stored as local games and may force the
 * Tvfeed option on, in both cases by editing the cached License object itself. GetLicenseMatch
 * reads the match list captured when the cache was built, so it still finds matches that were
 * dropped from the returned license.
 */
using System.Diagnostics.CodeAnalysis;
using QuadeTra.LiveStats.Licensing.Contracts;
using QuadeTra.LiveStats.Licensing.Exceptions;
using QuadeTra.LiveStats.Licensing.Models;
using QuadeTra.LiveStats.LocalStorage.License;
using QuadeTra.LiveStats.LocalStorage.LocalGames;
using Microsoft.Extensions.Options;
using Newtonsoft.Json;

namespace QuadeTra.LiveStats.Licensing.Services
{
    public sealed class ActiveLicenseProvider : IActiveLicenseProvider
    {
        private readonly ILicenseRepository _licenseRepository;
        private readonly IDefaultLicenseProvider _defaultLicenseProvider;
        private readonly ILocalGameRepository _localGamesRepository;
        private readonly ILicenseDataProvider _licenseDataProvider;
        private readonly LicenseConfig _config;

        //caching license, so we do not need to deserialize the license every time
        private LicenseCache? _cache;

        public ActiveLicenseProvider(IOptions<LicenseConfig> options,
            ILicenseRepository licenseRepository,
            IDefaultLicenseProvider defaultLicenseProvider,
            ILocalGameRepository localGamesRepository,
            ILicenseDataProvider licenseDataProvider)
        {
            _config = options.Value;
            _licenseRepository = licenseRepository;
            _defaultLicenseProvider = defaultLicenseProvider;
            _localGamesRepository = localGamesRepository;
            _licenseDataProvider = licenseDataProvider;
        }

        public Models.License? GetActiveLicense()
        {
            // The repository is asked for a license flagged active; null here means no license is
            // in use.
            var activeLicense = _licenseRepository.Get(l => l.IsActive);
            if (activeLicense is null)
            {
                return null;
            }

            if (activeLicense.IsPersonal)
            {
                // Personal licenses are not parsed or cached; a new default license is built on
                // each call from the stored key and name.
                return _defaultLicenseProvider.GetLicense(activeLicense.LicenseKey, activeLicense.Name);
            }

            var license = DeserializeOrGetCachedLicense(activeLicense);
            // Writing back to the cached License means the next call filters an already filtered
            // array, so a match stays hidden until the stored license text changes, even if its
            // local game is removed.
            license.Matches = FilterStartedMatches(license.Matches).ToArray();

            //we need to override TvFeed license option if it's needed
            if (_config.OverrideTvFeedToEnabled)
            {
                // The first call for a cache may append the option; because the cached object is
                // edited, later calls find it and take the replace branch.
                if (license.LicenseOptions.FirstOrDefault(option => option.Name == LicenseOptionName.Tvfeed) is not null)
                {
                    //if license options already contain tvfeed license option, then just replace the value with 'yes'
                    //doing this because license option already exists, so we can just replace it's value
                    license.LicenseOptions.First(option => option.Name == LicenseOptionName.Tvfeed).Value = "yes";
                }
                else
                {
                    //if license options does not contain tvfeed license option - then we need to create new license option with suitable
                    //name and value and put it to license options as append
                    var updatedLicenseOptions = license.LicenseOptions.ToList();
                    updatedLicenseOptions.Add(new LicenseOption {Name = LicenseOptionName.Tvfeed, Value = "yes"});
                    license.LicenseOptions = updatedLicenseOptions.ToArray();
                }
            }

            return license;
        }

        public Match? GetLicenseMatch(string streamKey)
        {
            var activeLicense = _licenseRepository.Get(l => l.IsActive);
            // Personal licenses carry no matches, so they give null just like a missing license.
            if (activeLicense is null || activeLicense.IsPersonal)
            {
                return null;
            }

            var matches = DeserializeOrGetCachedMatches(activeLicense);
            return SearchMatch(matches, streamKey);
        }

        private Models.License DeserializeOrGetCachedLicense(LocalStorage.License.License activeLicense)
        {
            // String equality compares the stored text ordinally; any change to LicenseData forces
            // a new parse.
            if (_cache is not null && _cache.EncryptedJson == activeLicense.LicenseData)
            {
                return _cache.License;
            }

            _cache = GetLicenseCache(activeLicense);
            return _cache.License;
        }

        private IReadOnlyCollection<Match> DeserializeOrGetCachedMatches(LocalStorage.License.License activeLicense)
        {
            if (_cache is not null && _cache.EncryptedJson == activeLicense.LicenseData)
            {
                return _cache.Matches!;
            }

            _cache = GetLicenseCache(activeLicense);
            return _cache.Matches!;
        }

        private LicenseCache GetLicenseCache(LocalStorage.License.License activeLicense)
        {
            var license = _licenseDataProvider.Get(activeLicense);
            if (license is null)
            {
                // Throwing here leaves the previous _cache in place, because callers assign _cache
                // only after this returns.
                throw new LicenseException("Error when getting active license.");
            }

            // license.Matches is captured before GetActiveLicense replaces it, so the cache keeps
            // the unfiltered list.
            return new LicenseCache(activeLicense.LicenseData, license, license.Matches);
        }

        public LicenseConfig GetLicenseConfig()
        {
            // Returns the shared instance, so setting OverrideTvFeedToEnabled on it changes later
            // GetActiveLicense results.
            return _config;
        }

        private IEnumerable<Match> FilterStartedMatches(IReadOnlyCollection<Match> matches)
        {
            if (matches is null || matches.Count == 0)
            {
                return Array.Empty<Match>();
            }

            // Stream keys of games already stored locally. Example: local keys {A}, license
            // matches A and B, so only B remains.
            var existingMatches = _localGamesRepository.GetAll()
                                                       .Select(m => m.StreamKey)
                                                       .ToHashSet();

            return matches.Where(m => !existingMatches.Contains(m.StreamKey)).ToArray();
        }

        private static Match? SearchMatch(IReadOnlyCollection<Match> matches, string streamKey)
        {
            if (matches is null || matches.Count == 0)
            {
                return null;
            }

            // The first match whose key is equal (case-sensitive) wins; null if none.
            return matches.FirstOrDefault(x => string.Equals(x.StreamKey, streamKey, StringComparison.Ordinal));
        }
    }
}
