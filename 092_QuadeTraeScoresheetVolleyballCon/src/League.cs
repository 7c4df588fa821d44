namespace QuadeTra.eScoresheet.Volleyball.Configuration;

/// <summary>
/// The volleyball leagues the desktop app starts for; EnvironmentConfigurationReaderFactory picks
/// the reader and RulesetLoader the ruleset file by it.
/// </summary>
public enum League
{
    International,
    Altavan,
    FiVB,
    NORCECA,
    Superleague,
    Baden_1_Bundesliga
}
