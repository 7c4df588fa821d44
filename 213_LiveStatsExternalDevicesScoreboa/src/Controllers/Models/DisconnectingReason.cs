/*
 * Reasons passed to Disconnect and carried in DisconnectingEventArgs; the controller itself uses
 * Disposed and ScoreboardReaderSwitch.
 */
namespace LiveStats.ExternalDevices.ScoreboardIntegration.Controllers.Models
{
    public enum DisconnectingReason
    {
        UserForced,
        Disposed,
        ScoreboardReaderSwitch,
        AutomaticClockNotEnabled,
        ScoreboardDoesNotSendExpectedValues,
        CouldNotFindActiveGame
    }
}
