using QuadeTra.LiveStats.ExternalDevices.ScoreboardIntegration.Controllers.Models;

namespace QuadeTra.LiveStats.Basketball.ScoreboardInterface.Model
{
    /// <summary>
    /// Base model for scoreboard interface
    /// </summary>
    public abstract class ReaderModelBase
    {
        /// <summary>
        /// Identifies which kind of scoreboard connection this reader model describes.
        /// </summary>
        public abstract ScoreboardInterfaceType ScoreboardInterfaceType { get; }
    }
}
