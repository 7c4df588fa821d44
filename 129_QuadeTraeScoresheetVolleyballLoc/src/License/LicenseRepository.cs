/*
 * Persists license records in a LiteDB collection named "license". Each LicenseEntity is wrapped
 * in a LicenseEntry whose id is the license key, and reads unwrap the entry back to the entity.
 * Every operation delegates to LiteDBRepository and rethrows any failure as a
 * LocalStorageException that carries the key and the original exception.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.LocalStorage;
using QuadeTra.LiveStats.LocalStorage.LiteDB;

namespace QuadeTra.eScoresheet.Volleyball.LocalStorage.License
{
    public class LicenseRepository : ILicenseRepository
    {
        private const string CollectionName = "license";

        private readonly LiteDBRepository<LicenseEntry> _repository;

        public LicenseRepository(string fileName, string password = null)
        {
            _repository = new LiteDBRepository<LicenseEntry>(fileName, CollectionName, password);
        }

        public LicenseEntity Get(string key)
        {
            try
            {
                // If the underlying Get yields null, the null-conditional returns null instead of
                // throwing.
                return _repository.Get(key)?.License;
            }
            catch (Exception e)
            {
                throw new LocalStorageException("Error occurred while trying to get license from storage for KEY: " + key + ".", e);
            }
        }

        public List<LicenseEntity> GetAll()
        {
            try
            {
                return _repository.GetAll().Select(x => x.License).ToList();
            }
            catch (Exception e)
            {
                throw new LocalStorageException("Error occurred while trying to get all licenses from storage.", e);
            }
        }

        public void Store(LicenseEntity license)
        {
            try
            {
                // The entry id is taken from license.Key, so two licenses with the same key map to
                // the same document id. A null license throws here, and that exception is wrapped
                // below.
                var licenseEntry = new LicenseEntry
                {
                    Id = license.Key,
                    License = license
                };
                _repository.Store(licenseEntry);
            }
            catch (Exception e)
            {
                // license?.Key keeps building the message from throwing when license is null.
                throw new LocalStorageException("Error occurred while trying to store license in storage for KEY: " + license?.Key + ".", e);
            }
        }

        public void Delete(string key)
        {
            try
            {
                _repository.Delete(key);
            }
            catch (Exception e)
            {
                throw new LocalStorageException("Error occurred while trying to delete license from storage for KEY: " + key + ".", e);
            }
        }
    }
}
