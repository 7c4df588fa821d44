using System;
using System.IO;
using System.Linq;
using QuadeTra.LiveStats.LocalStorage.License;
using QuadeTra.Logging;
using SQLite;

namespace QuadeTra.LiveStats.Basketball.LocalStorage.Migrations;

/// <summary>
/// ALTAVEL App at the same time have transferred data path from LiveStats.ALTAVEL to ALTAVEL.LiveStats.
/// Migrating old license database into new ALTAVEL.LiveStats path. 
/// </summary>
public class LicenseMigrator
{
    private readonly ILicenseRepository _licenseRepository;

    private readonly ILogger _logger = LoggerManager.GetLogger<LicenseMigrator>();

    public LicenseMigrator(ILicenseRepository licenseRepository)
    {
        _licenseRepository = licenseRepository;
    }

    /// <summary>
    /// Returns the keys of shared licences in the legacy store that the repository lacks. A missing
    /// legacy folder, or any failure (logged), gives an empty array, never null.
    /// </summary>
    public string[] GetLicensesToMigrate(string newStoragePath)
    {
        try
        {
            var oldDataStore = CreateLegacyStorePath(newStoragePath);

            if (Directory.Exists(oldDataStore))
            {
                var oldLicenses = ReadOldDatabase(Path.Join(oldDataStore, "LocalData.sqlite"));

                return GetLicensesToMigrate(oldLicenses)
                    .Select(l => l.LicenseKey)
                    .ToArray();
            }
        }
        catch (Exception e)
        {
            _logger.Error(e, "License Storage migration failed");
        }

        return Array.Empty<string>();
    }

    private static OldLicense[] ReadOldDatabase(string databasePath)
    {
        // The connection is disposed when the method returns, after the rows have been copied into
        // an array.
        using var connection = new SQLiteConnection(databasePath, true);

        // IsPersonal is stored as an integer, so 0 selects the shared licences.
        const string commandText = "SELECT * FROM License WHERE IsPersonal = 0";

        var query = new SQLiteCommand(connection) { CommandText = commandText };

        return query.ExecuteQuery<OldLicense>().ToArray();
    }

    private OldLicense[] GetLicensesToMigrate(OldLicense[] oldLicenses)
    {
        var currentLicenses = _licenseRepository.GetAll();
        
        // A key is kept only if it matches no current licence exactly (case-sensitive). Duplicate
        // keys in the old table are not merged.
        return oldLicenses.Where(old => currentLicenses.All(current => old.LicenseKey != current.LicenseKey)).ToArray();
    }

    private static string CreateLegacyStorePath(string newPath)
    {
        // Replaces every occurrence, so a path without the new folder name is returned unchanged
        // and the old store is looked up in the new folder itself.
        return newPath.Replace("ALTAVEL.LiveStats", "LiveStats.ALTAVEL");
    }

    private class OldLicense
    {
        public string LicenseKey { get; set; }

        public string Name { get; set; }
        
        /// <summary>
        /// Kept as int to match the integer column the query filters on.
        /// </summary>
        public int IsPersonal { get; set; }

        public int IsTesting { get; set; }

        public string LocalId { get; set; }

        public string LicenseData { get; set; }

        public long LastTimeUpdatedUtc { get; set; }

        public long ExpiresAt { get; set; }

        public bool IsAvailable { get; set; }
    }
}
