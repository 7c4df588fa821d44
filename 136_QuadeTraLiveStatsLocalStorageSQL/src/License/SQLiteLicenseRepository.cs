/*
 * Implements the license repository over a shared SQLiteRepository, turning rows into models
 * through LicenseEntry.Translate. Each SQLite call runs inside Perform, and any SQLiteException is
 * rewrapped as a LocalStorageException that names the operation. Lookups by key use the primary
 * key, while predicate lookups load every row and filter in memory. SetActiveLicense builds on Get
 * and Store to move the active flag from one license to another.
 */
using System;
using System.Linq;
using QuadeTra.LiveStats.LocalStorage.License;
using SQLite;

namespace QuadeTra.LiveStats.LocalStorage.SQLite.License;

public sealed class SQLiteLicenseRepository : ILicenseRepository
{
    private readonly SQLiteRepository _repository;

    public SQLiteLicenseRepository(SQLiteRepository repository)
    {
        _repository = repository;
    }

    public LocalStorage.License.License? Get(string licenseKey)
    {
        try
        {
            // Find returns null when no row has this key, and Translate passes that null on, so a
            // missing license yields null rather than an exception.
            return LicenseEntry.Translate(_repository.Perform(c => c.Find<LicenseEntry>(licenseKey)));
        }
        catch (SQLiteException e)
        {
            throw new LocalStorageException($"Error occurred when loading license {licenseKey}.", e);
        }
    }

    public LocalStorage.License.License? Get(Func<LocalStorage.License.License, bool> predicate)
    {
        try
        {
            // The predicate runs on models only after GetAll has translated every row, so the cost
            // grows with the table; the first match is returned, or null when none matches.
            return GetAll()
                .FirstOrDefault(predicate); ;
        }
        catch (SQLiteException e)
        {
            throw new LocalStorageException($"Error occurred when loading license.", e);
        }
    }

    public LocalStorage.License.License[] GetAll()
    {
        try
        {
            LicenseEntry[]? allLicenses = _repository.Perform(c => c.Table<LicenseEntry>().ToArray());
            // A null result from Perform gives an empty array. The null filter and the ! only
            // narrow the element type, since Translate returns null just for null rows.
            return allLicenses == null ? Array.Empty<LocalStorage.License.License>() : allLicenses.Select(LicenseEntry.Translate).Where(l => l != null).ToArray()!;
        }
        catch (SQLiteException e)
        {
            throw new LocalStorageException($"Error occurred when loading licenses.", e);
        }
    }

    public void Store(LocalStorage.License.License license)
    {
        try
        {
            _repository.Perform(c => c.InsertOrReplace(LicenseEntry.Translate(license)));
        }
        catch (SQLiteException e)
        {
            throw new LocalStorageException($"Error occurred when storing license {license.LicenseKey}.", e);
        }
    }

    public void SetActiveLicense(string licenseKey)
    {
        try
        {
            // The missing-license exception below is a LocalStorageException, not a
            // SQLiteException, so the catch at the end lets it through unchanged.
            LocalStorage.License.License? license = Get(licenseKey);
            if (license is null)
            {
                throw new LocalStorageException("Cannot set license as active because it does not exist.");
            }

            // Returning early leaves the table untouched when the requested license already holds
            // the flag.
            if (license.IsActive)
            {
                return;
            }

            // The predicate Get returns the first license flagged active; that one is cleared and
            // stored before the requested license is flagged and stored.
            LocalStorage.License.License? activeLicense = Get(l => l.IsActive);
            if (activeLicense is not null)
            {
                activeLicense.IsActive = false;
                Store(activeLicense);
            }

            license.IsActive = true;
            Store(license);
        }
        catch (SQLiteException e)
        {
            throw new LocalStorageException($"Error occurred when setting license {licenseKey} as active.", e);
        }
    }

    public void Delete(string licenseKey)
    {
        try
        {
            _repository.Perform(c =>
            {
                LicenseEntry? existingLicense = c.Find<LicenseEntry>(licenseKey);
                if (existingLicense == null)
                {
                    return;
                }

                c.Delete(existingLicense);
            });
        }
        catch (SQLiteException e)
        {
            throw new LocalStorageException($"Error occurred when deleting license {licenseKey}.", e);
        }
    }
}
