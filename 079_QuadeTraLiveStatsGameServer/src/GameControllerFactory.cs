/*
 * Builds game controllers for a fixture id by calling delegates supplied at construction, with a
 * separate delegate for test mode that falls back to the normal one.
 */
using System;
using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.GameServer;

public sealed class GameControllerFactory : IGameControllerFactory
{
    private Func<string, IGameController> createController { get; }

    private Func<string, IGameController> createControllerInTestMode { get; }

    public GameControllerFactory(Func<string, IGameController> createController,
        Func<string, IGameController> createControllerInTestMode = null)
    {
        Guard.ArgumentNotNull(createController, nameof(createController));
        this.createController = createController;
        // With no test-mode delegate, CreateInTestMode returns the same kind of controller as
        // Create.
        this.createControllerInTestMode = createControllerInTestMode ?? createController;
    }

    public IGameController Create(string fixtureId)
    {
        return createController(fixtureId);
    }

    public IGameController CreateInTestMode(string fixtureId)
    {
        return createControllerInTestMode(fixtureId);
    }
}
