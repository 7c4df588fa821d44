/*
 * Adds a takeover operation to the GameTakenOver event contract, so one object both performs and
 * announces takeovers.
 */
using System.Threading;
using System.Threading.Tasks;
using QuadeTra.LiveStats.GameLifecycle.Models;

namespace QuadeTra.LiveStats.GameLifecycle.Remote;

public interface IGameLifecycleRemoteManager: IGameLifecycleRemoteTracker
{
    Task TakeOverGameAsync(GameLifecycleStreamContext context, CancellationToken cancellationToken);
}
