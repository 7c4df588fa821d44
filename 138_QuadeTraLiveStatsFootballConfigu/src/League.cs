namespace QuadeTra.LiveStats.Football.Configuration;

/// <summary>
/// The leagues the football desktop app starts for; EnvironmentConfigurationReaderFactory picks the
/// environment reader by it and the app its languages and secrets.
/// </summary>
public enum League
{
    Intl,
    Altavan,
    UAAP,
    Nrl,
    Afl
}
