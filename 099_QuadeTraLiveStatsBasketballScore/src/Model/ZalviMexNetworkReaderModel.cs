using QuadeTra.LiveStats.ExternalDevices.ScoreboardIntegration.Controllers.Models;

namespace QuadeTra.LiveStats.Basketball.ScoreboardInterface.Model
{
    /// <inheritdoc />
    /// <summary>
    /// Reader model for ZalviMex NETWORK connection
    /// </summary>
    public class ZalviMexNetworkReaderModel: ReaderModelBase
    { 
        /// <summary>
        /// Network address of the scoreboard controller. It is mutable and is not checked here.
        /// </summary>
        public string IpAddress { get; set; }
        
        /// <summary>
        /// Always reports the ZalviMex network reader type.
        /// </summary>
        public override ScoreboardInterfaceType ScoreboardInterfaceType => ScoreboardInterfaceType.ZalviMexNetwork;
    }
}
