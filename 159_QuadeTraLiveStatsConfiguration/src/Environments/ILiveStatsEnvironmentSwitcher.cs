/*
 * Declares switching the application to another environment type.
 */
namespace QuadeTra.LiveStats.Configuration.Environments;

public interface ILiveStatsEnvironmentSwitcher
{
    void SwitchEnvironment(EnvironmentType environmentType);
}
