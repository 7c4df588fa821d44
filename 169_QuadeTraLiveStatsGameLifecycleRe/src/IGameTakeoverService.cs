/*
 * Contract for taking control of one fixture, identified by fixture id, stream key and correlation
 * id.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace QuadeTra.LiveStats.GameLifecycle.Remote;

public interface IGameTakeoverService
{
    Task TakeOverGameAsync(
        string fixtureId, 
        string streamKey,
        Guid correlationId,
        CancellationToken cancellationToken);
}
