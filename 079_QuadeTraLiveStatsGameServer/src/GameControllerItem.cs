/*
 * Pairs a game controller with four subscription ids built from its fixture id, a kind label and
 * one shared Guid.
 */
using System;
using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.GameServer;

public sealed class GameControllerItem
{
    public IGameController GameController { get; }

    public string HandleCommandSubscriptionId { get; }

    public string RebootstrapSubscriptionId { get; }

    public string EventSubscriptionId { get; }

    public string MasterElectedSubscriptionId { get; }

    public bool IsMasterController => GameController.IsMaster;

    public GameControllerItem(IGameController gameController)
    {
        Guard.ArgumentNotNull(gameController, nameof(gameController));

        // One Guid for all four ids, so they can be matched to each other and still differ from
        // those of any other item for the same fixture.
        Guid subscriptionsGuid = Guid.NewGuid();

        GameController = gameController;
        // For fixture "F1" this gives "F1:Command:" followed by the Guid.
        HandleCommandSubscriptionId = $"{gameController.FixtureId}:Command:{subscriptionsGuid}";
        RebootstrapSubscriptionId = $"{gameController.FixtureId}:Rebootstrap:{subscriptionsGuid}";
        EventSubscriptionId = $"{gameController.FixtureId}:Event:{subscriptionsGuid}";
        MasterElectedSubscriptionId = $"{gameController.FixtureId}:MasterElected:{subscriptionsGuid}";
    }
}
