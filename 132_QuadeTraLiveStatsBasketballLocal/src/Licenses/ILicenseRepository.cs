/*
 * Declares license storage: adding, editing, deleting and listing licenses by key, plus
 * active-license, personal-license and machine-id lookups.
 */
using System.Collections.Generic;

namespace QuadeTra.LiveStats.Basketball.LocalStorage.Licenses
{
    public interface ILicenseRepository
    {
        void AddLicense(License license);
        IEnumerable<License> GetAllLicenses();
        License GetActiveLicense();
        License GetLicense(string licenseKey);
        void SetActiveLicense(License license);
        string GetMachineId();
        License GetPersonalLicense();
        void EditLicense(string key, License data);
        void DeleteLicense(string key);
    }
}
