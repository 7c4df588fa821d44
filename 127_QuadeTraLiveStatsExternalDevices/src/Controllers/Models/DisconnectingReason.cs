/*
 * Why a scoreboard connection is being closed; passed to Disconnect and carried in
 * DisconnectingEventArgs, covering user action, errors, reader switches, limits, bad data and
 * cloud failures.
 */
namespace QuadeTra.LiveStats.ExternalDevices.ScoreboardIntegration.Controllers.Models
{
    public enum DisconnectingReason
    {
        UserForced,
        NonSpecificError,
        Disposed,
        ScoreboardReaderSwitch,
        MaxStreamsReached,
        MaxCommandsReached,
        BotNotSendingData,
        AutomaticClockNotEnabled,
        ScoreboardDoesNotSendExpectedValues,
        CouldNotFindActiveGame,
        CloudServerNotConnected,
        CloudBotNotFound,
        CloudBotNotAuthorized,
    }
}
