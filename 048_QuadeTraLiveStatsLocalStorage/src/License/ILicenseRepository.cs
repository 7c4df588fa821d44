/*
 * Contract for stored licenses: list all, find one by key or by predicate, store, mark one active
 * by key, and delete.
 */
namespace QuadeTra.LiveStats.LocalStorage.License;

public interface ILicenseRepository
{
    License[] GetAll();

    License? Get(string licenseKey);

    License? Get(Func<License, bool> predicate);

    void Store(License license);

    void SetActiveLicense(string licenseKey);

    void Delete(string licenseKey);
}
