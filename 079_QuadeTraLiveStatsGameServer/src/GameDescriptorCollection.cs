using System.Collections;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.DataContracts.InfrastructureCommands;

namespace QuadeTra.LiveStats.GameServer;

/// <summary>
/// Keeps at most one game descriptor per fixture id, with every change and read guarded by one
/// lock. A descriptor is keyed by its FixtureId, so two descriptors with the same FixtureId count
/// as duplicates whatever their other fields hold. The Replace methods overwrite an entry, the
/// TryAdd methods keep an existing one, and enumeration returns a copy taken under the lock.
/// </summary>
public sealed class GameDescriptorCollection : IEnumerable<GameDescriptorDto>
{
    private readonly Dictionary<string, GameDescriptorDto> _gameDescriptors = new();
    private readonly object _lockObject = new();

    public IEnumerator<GameDescriptorDto> GetEnumerator()
    {
        List<GameDescriptorDto> descriptors;
        lock (_lockObject)
        {
            descriptors = _gameDescriptors.Values.ToList();
        }

        return descriptors.GetEnumerator();
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
        return GetEnumerator();
    }

    /// <summary>
    /// Works as an insert or update: removing a missing key does nothing, so Add always succeeds
    /// here.
    /// </summary>
    public void Replace(GameDescriptorDto descriptor)
    {
        lock (_lockObject)
        {
            _gameDescriptors.Remove(descriptor.FixtureId);
            _gameDescriptors.Add(descriptor.FixtureId, descriptor);
        }
    }

    /// <summary>
    /// Within one call, a later descriptor with the same FixtureId overwrites an earlier one.
    /// </summary>
    public void ReplaceRange(IEnumerable<GameDescriptorDto> descriptors)
    {
        lock (_lockObject)
        {
            foreach (GameDescriptorDto descriptor in descriptors)
            {
                _gameDescriptors.Remove(descriptor.FixtureId);
                _gameDescriptors.Add(descriptor.FixtureId, descriptor);
            }
        }
    }

    public bool TryAdd(GameDescriptorDto descriptor)
    {
        lock (_lockObject)
        {
            if (_gameDescriptors.ContainsKey(descriptor.FixtureId))
            {
                return false;
            }

            _gameDescriptors.Add(descriptor.FixtureId, descriptor);
            return true;
        }
    }

    /// <summary>
    /// Adds every descriptor whose FixtureId is not yet present and returns false if any were
    /// skipped; entries already added are kept. For example, with A stored, the range [A, B] adds B
    /// and returns false. Calling TryAdd while holding the lock works because C# locks are
    /// re-entrant.
    /// </summary>
    public bool TryAddRange(IEnumerable<GameDescriptorDto> descriptors)
    {
        lock (_lockObject)
        {
            bool result = true;
            foreach (GameDescriptorDto item in descriptors)
            {
                bool isSuccess = TryAdd(item);
                result &= isSuccess;
            }

            return result;
        }
    }

    /// <summary>
    /// Matches on FixtureId only, so it removes whatever descriptor is stored under that id, even
    /// if it is not this one.
    /// </summary>
    public void Remove(GameDescriptorDto descriptor)
    {
        lock (_lockObject)
        {
            _gameDescriptors.Remove(descriptor.FixtureId);
        }
    }

    public void RemoveRange(IEnumerable<GameDescriptorDto> descriptors)
    {
        lock (_lockObject)
        {
            foreach (GameDescriptorDto descriptor in descriptors)
            {
                _gameDescriptors.Remove(descriptor.FixtureId);
            }
        }
    }

    public void Remove(string fixtureId)
    {
        lock (_lockObject)
        {
            _gameDescriptors.Remove(fixtureId);
        }
    }
}
