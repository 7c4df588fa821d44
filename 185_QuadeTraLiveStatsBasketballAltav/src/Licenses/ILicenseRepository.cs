/*
 * Contract for storing, editing and deleting licences by key, tracking the active and personal
 * licence, and reading the machine id.
 */
using System.Collections.Generic;

namespace QuadeTra.LiveStats.Basketball.Altavel.LocalStorage.Licenses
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
