/*
 * Resolves a client's access levels from a locally stored license record found by the client id.
 * The record is used only if its RowString verifies against its stored BCrypt RowHash and then the
 * supplied key verifies against its KeyHash. A missing record or either failed check yields the
 * configured default levels, and only the row check failure is logged.
 */
using System;
using System.Linq;
using BCrypt.Net;
using QuadeTra.LiveStats.Basketball.InVenueFeed.DataTiers;
using QuadeTra.LiveStats.InVenueFeed.Clients;
using QuadeTra.LiveStats.LocalStorage.InVenueFeedLicense;
using QuadeTra.Logging;

namespace QuadeTra.LiveStats.Basketball.InVenueFeed.Clients.AccessControl
{
    public class LocalRepositoryAuthDataProvider : IAuthDataProvider
    {
        private static readonly ILogger _logger = LoggerManager.GetLogger<LocalRepositoryAuthDataProvider>();

        private readonly IInVenueFeedLicenseRepository _repository;
        private readonly AccessLevel[] _defaultAccessLevels;

        public LocalRepositoryAuthDataProvider(IInVenueFeedLicenseRepository repository, AccessLevel[] defaultAccessLevels)
        {
            _repository = repository;
            _defaultAccessLevels = defaultAccessLevels;
        }

        public AccessLevel[] GetAccesses(Guid id, string key)
        {
            var access = _repository.Get(id.ToString());
            if (access == null)
            {
                return _defaultAccessLevels;
            }
            
            if (!IsRowHashValid(access))
            {
                _logger.Warn($"Id {id} failed RowHash check for InVenueFeedAccess validation");
                return _defaultAccessLevels;
            }

            if (!IsKeyHashValid(key, access))
            {
                return _defaultAccessLevels;
            }
            
            // Stored levels are integers, cast one by one to AccessLevel.
            return access.AccessLevels.Select(i => (AccessLevel) i).ToArray();
        }

        private static bool IsKeyHashValid(string key, InVenueFeedLicense access)
        {
            return BCrypt.Net.BCrypt.Verify(key, FixBCryptHash(access.KeyHash));
        }

        private static bool IsRowHashValid(InVenueFeedLicense access)
        {
            return BCrypt.Net.BCrypt.Verify(access.RowString, FixBCryptHash(access.RowHash));
        }

        /// <summary>
        ///     Updates BCrypt string to .NET 5.0 locale. Other versions are treated as invalid hashes.
        /// </summary>
        private static string FixBCryptHash(string originalHash)
        {
            // Correction of https://github.com/BcryptNet/bcrypt.net/issues/82
            if (originalHash.Length < 4)
            {
                // A string too short to hold a prefix is passed on as empty.
                return string.Empty;
            }
            // Replaces the first four characters, the hash's version prefix, with "$2a$"; for
            // example "$2y$10$..." becomes "$2a$10$...", and the rest of the hash is kept
            // unchanged.
            return "$2a$" + originalHash.Remove(0, 4);
        }
    }
}
