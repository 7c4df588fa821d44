/*
 * Contract that returns the id of the currently active fixture as a string.
 */
namespace LiveStats.ExternalDevices.ScoreboardIntegration.Controllers
{
    public interface IActiveFixtureProvider
    {
        string GetActiveFixtureId();
    }
}
