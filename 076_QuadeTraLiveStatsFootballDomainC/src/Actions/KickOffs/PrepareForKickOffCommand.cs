namespace QuadeTra.LiveStats.Football.Domain.Commands.Actions.KickOffs;

/// <summary>
/// Prepares a period for kick-off.
/// </summary>
public class PrepareForKickOffCommand : FootballCommandBase
{
    /// <summary>
    /// Whether the game periode is prepared to start and enters HalfAfterKickOff state.
    /// E.g. we can influence match clock, match actions, substitutions, etc.
    /// False if the periode is in Kick off after Scoring state.
    /// </summary>
    public bool IsPrepared { get; set; }
}
