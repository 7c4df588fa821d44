/*
 * Contract for keyed license storage: fetch one or all, store, and delete by key.
 */
using System.Collections.Generic;

namespace QuadeTra.eScoresheet.Volleyball.LocalStorage.License
{
    public interface ILicenseRepository
    {
        LicenseEntity Get(string key);
        List<LicenseEntity> GetAll();
        void Store(LicenseEntity license);
        void Delete(string key);
    }
}
