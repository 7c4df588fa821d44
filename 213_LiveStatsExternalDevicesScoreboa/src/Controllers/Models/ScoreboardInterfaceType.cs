namespace LiveStats.ExternalDevices.ScoreboardIntegration.Controllers.Models
{
    /// <summary>
    /// Reported in connection events; ZalviMexNetwork is also the fallback when no settings are
    /// set.
    /// </summary>
    public enum ScoreboardInterfaceType
    {
        ZalviMexNetwork,
        ZalviMexUsb
    }
}
