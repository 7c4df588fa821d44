/*
 * Holds the live game controllers keyed by fixture id and lets threads share them. Every read and
 * write of the dictionary is guarded by one lock, and enumeration works on a copy taken under that
 * lock, so callers can iterate while other threads add or remove entries. TryAdd builds a new
 * entry only when the id is absent.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace QuadeTra.LiveStats.GameServer;

public sealed class GameControllerCollection : IEnumerable<GameControllerItem>
{
    private readonly Dictionary<string, GameControllerItem> _controllers = new();

    private readonly object _lockObject = new();

    public void Remove(string fixtureId)
    {
        lock (_lockObject)
        {
            _controllers.Remove(fixtureId);
        }
    }

    /// <summary>
    /// Throws InvalidOperationException when no entry exists; GetOrDefault returns null instead.
    /// </summary>
    public GameControllerItem Get(string fixtureId)
    {
        GameControllerItem controller = GetOrDefault(fixtureId);
        if (controller == null)
        {
            throw new InvalidOperationException("Controller not found for specified fixture id.");
        }

        return controller;
    }

    public GameControllerItem GetOrDefault(string fixtureId)
    {
        GameControllerItem controller;
        lock (_lockObject)
        {
            if (!_controllers.TryGetValue(fixtureId, out controller))
            {
                return null;
            }
        }

        return controller;
    }

    /// <summary>
    /// Copies the values under the lock, so later additions or removals do not show up in an
    /// enumeration already in progress.
    /// </summary>
    public IEnumerator<GameControllerItem> GetEnumerator()
    {
        List<GameControllerItem> controllers;
        lock (_lockObject)
        {
            controllers = _controllers.Values.ToList();
        }

        return controllers.GetEnumerator();
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
        return GetEnumerator();
    }

    /// <summary>
    /// Adds controller identified by the fixture id.
    /// </summary>
    /// <param name="fixtureId">The fixture identifier.</param>
    /// <param name="addAction">The action to perform in order to add the controller.</param>
    /// <returns>
    /// True if controller was added do the collection, otherwise false.
    /// </returns>
    public bool TryAdd(string fixtureId, Func<GameControllerItem> addAction)
    {
        // addAction runs inside the lock, so other calls to the collection wait while it runs. It
        // is not called at all for an id that is already present. If it throws, nothing is added.
        lock (_lockObject)
        {
            if (_controllers.ContainsKey(fixtureId))
            {
                return false;
            }

            _controllers.Add(fixtureId, addAction());
            return true;
        }
    }
}
