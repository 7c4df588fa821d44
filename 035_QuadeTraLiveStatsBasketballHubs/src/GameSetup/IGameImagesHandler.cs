/*
 * Asynchronous contract that applies print images to the fixture with the given ID.
 */
using System.Threading.Tasks;

namespace QuadeTra.LiveStats.Basketball.Hubs.GameSetup;

public interface IGameImagesHandler
{
    Task ApplyPrintImagesAsync(string fixtureId);
}
