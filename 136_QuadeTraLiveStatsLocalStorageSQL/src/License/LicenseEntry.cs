/*
 * Maps licenses in both directions between the storage model and a sqlite-net row class bound to
 * the License table. The two static Translate overloads copy every field one to one, renaming only
 * LicenseKey to the primary key Id. Both pass null straight through, so callers can feed them the
 * result of a lookup that found nothing.
 */
using System;
using SQLite;

namespace QuadeTra.LiveStats.LocalStorage.SQLite.License;

[Table("License")]
public sealed class LicenseEntry
{
    /// <summary>
    /// Find and InsertOrReplace match on this key, so storing a license whose key already exists
    /// replaces that row instead of adding a second one.
    /// </summary>
    [PrimaryKey]
    public string Id { get; set; } = null!;
    public string Name { get; set; } = null!;
    public bool IsPersonal { get; set; }
    public bool IsActive { get; set; }
    public bool IsTesting { get; set; }
    public string LicenseData { get; set; } = null!;
    public DateTime LastTimeUpdatedUtc { get; set; }
    public DateTime ExpiresAt { get; set; }
    public bool? IsAvailable { get; set; }
    public string? Version { get; set; }
    
    public static LicenseEntry? Translate(LocalStorage.License.License? model)
    {
        if (model is null)
        {
            return null;
        }

        return new LicenseEntry
        {
            Id = model.LicenseKey,
            Name = model.Name,
            IsPersonal = model.IsPersonal,
            IsActive = model.IsActive,
            IsTesting = model.IsTesting,
            LicenseData = model.LicenseData,
            LastTimeUpdatedUtc = model.LastTimeUpdatedUtc,
            ExpiresAt = model.ExpiresAt,
            IsAvailable = model.IsAvailable,
            Version = model.Version
        };
    }

    public static LocalStorage.License.License? Translate(LicenseEntry? entry)
    {
        if (entry is null)
        {
            return null;
        }

        return new LocalStorage.License.License
        {
            LicenseKey = entry.Id,
            Name = entry.Name,
            IsPersonal = entry.IsPersonal,
            IsActive = entry.IsActive,
            IsTesting = entry.IsTesting,
            LicenseData = entry.LicenseData,
            LastTimeUpdatedUtc = entry.LastTimeUpdatedUtc,
            ExpiresAt = entry.ExpiresAt,
            IsAvailable = entry.IsAvailable,
            Version = entry.Version,
        };
    }
}
