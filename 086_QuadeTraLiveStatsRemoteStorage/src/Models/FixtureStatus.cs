/*
 * Mutable status snapshot for a fixture. GetMetadata deserialises the raw Metadata string into the
 * requested type on every call, without caching.
 */
using System;
using QuadeTra.LiveStats.RemoteStorage.Utils;

namespace QuadeTra.LiveStats.RemoteStorage.Models;

public sealed class FixtureStatus
{
    public string FixtureId { get; set; }

    public bool Exists { get; set; }

    /// <summary>
    /// True only when the fixture exists and is not finalized. If Exists is false, this is false
    /// whatever IsFinalized holds.
    /// </summary>
    public bool IsInProgress => Exists && !IsFinalized;

    public bool IsFinalized { get; set; }

    public bool IsLocked { get; set; }

    public bool IsLockedByThisMachine { get; set; }

    public DateTime? LastUpdatedTimeUtc { get; set; }

    public string Metadata { get; set; }

    public T GetMetadata<T>() where T : class
    {
        return RemoteDataStoreSerializer.Deserialize<T>(Metadata);
    }
}
