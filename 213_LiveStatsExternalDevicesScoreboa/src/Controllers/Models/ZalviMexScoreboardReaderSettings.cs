namespace LiveStats.ExternalDevices.ScoreboardIntegration.Controllers.Models
{
    /// <summary>
    /// IpAddress may also be a host name, since the reader resolves it through DNS.
    /// </summary>
    public class ZalviMexScoreboardReaderSettings : ScoreboardReaderSettingsBase
    {
        public string IpAddress { get; set; }

        public override ScoreboardInterfaceType ScoreboardInterfaceType => ScoreboardInterfaceType.ZalviMexNetwork;
    }
}
