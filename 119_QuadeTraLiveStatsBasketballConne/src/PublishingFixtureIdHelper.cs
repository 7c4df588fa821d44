/*
 * Keeps a thread-safe map from local fixture ids to the id found in each fixture's setup data, and
 * converts ids in both directions through it.
 */
using System.Collections.Concurrent;
using System.Linq;
using QuadeTra.LiveStats.Basketball.LocalStorage.Providers;

namespace QuadeTra.LiveStats.Basketball.Connection;

public sealed class PublishingFixtureIdHelper : IPublishingFixtureIdHelper
{
    private readonly ISetupDataProvider _setupDataProvider;
    private readonly ConcurrentDictionary<string, string> _replaceableFixtureIds = new ();
    
    public PublishingFixtureIdHelper(ISetupDataProvider setupDataProvider)
    {
        this._setupDataProvider = setupDataProvider;
    }

    /// <summary>
    /// Adds a mapping only when setup data yields an id that differs from the given one. A later
    /// call overwrites it, and a missing setup or id leaves any earlier mapping unchanged.
    /// </summary>
    public void SetPublishingFixtureId(string fixtureId)
    {
        var setup = _setupDataProvider.Get(fixtureId);
        var fixtureGsId = setup?.MatchInformation.Match?.Id.QuadeTraId.ToString();
        if (fixtureGsId is not null && fixtureId != fixtureGsId)
        {
            _replaceableFixtureIds.AddOrUpdate(fixtureId, fixtureGsId, (_, _) => fixtureGsId);
        }
    }
    
    public string GetPublishingFixtureId(string fixtureId)
    {
        if (_replaceableFixtureIds.TryGetValue(fixtureId, out var publishingFixtureId))
        {
            return publishingFixtureId;
        }
        return fixtureId;
    }
    
    public string GetOriginalFixtureId(string publishingFixtureId)
    {
        // Scans all entries and returns the key of the first whose value matches, or the input
        // itself when none does.
        return _replaceableFixtureIds.FirstOrDefault(f => f.Value == publishingFixtureId, new (publishingFixtureId, publishingFixtureId)).Key;
    }
} 
