/*
 * Hub method asking to refresh prematch players for one fixture.
 */
namespace QuadeTra.LiveStats.Hubs.Game.Interfaces;

public interface IGameHub
{
    Task RefreshPrematchPlayers(RequestMetadata requestMetadata, string fixtureId);
}
