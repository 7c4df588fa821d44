/*
 * Reports whether the scoreboard interface is enabled and builds its configuration model from the
 * active license passed in.
 */
using QuadeTra.LiveStats.Basketball.Hubs.ScoreboardInterface.Model;
using QuadeTra.LiveStats.Licensing.Models;

namespace QuadeTra.LiveStats.Basketball.Hubs.ScoreboardInterface
{
    public interface IScoreboardInterfaceConfiguration
    {
        ScoreboardInterfaceConfigurationModel CreateModel(QuadeTra.LiveStats.Licensing.Models.License activeLicense);
        bool IsEnabled();
    }
}
