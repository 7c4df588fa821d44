/*
 * Twenty string constants, one for each event class in these contracts. Each value equals its own
 * constant name, which is also the class name without the Event suffix, for example Shot for
 * ShotEvent.
 */
namespace MatchState.Platform.Ingestion.Contracts.Basketball;

public class EventTypes
{
    /// <summary>
    /// Because these are const, their values are compiled into calling assemblies, so changing one
    /// means rebuilding those callers as well.
    /// </summary>
    public const string Challenge = "Challenge";
    public const string Clock = "Clock";
    public const string Ejection = "Ejection";
    public const string Foul = "Foul";
    public const string FreeThrow = "FreeThrow";
    public const string JumpBall = "JumpBall";
    public const string Lineup = "Lineup";
    public const string MatchStatusChange = "MatchStatusChange";
    public const string Participation = "Participation";
    public const string PeriodTransition = "PeriodTransition";
    public const string PossessionArrowChange = "PossessionArrowChange";
    public const string PossessionChange = "PossessionChange";
    public const string Protest = "Protest";
    public const string Rebound = "Rebound";
    public const string Reliability = "Reliability";
    public const string Shot = "Shot";
    public const string ScoreAdjustment = "ScoreAdjustment";
    public const string Substitution = "Substitution";
    public const string Timeout = "Timeout";
    public const string Turnover = "Turnover";
}
