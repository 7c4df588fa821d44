/*
 * Switches the running application to the environment of the given type.
 */
namespace QuadeTra.LiveStats.Configuration
{
	public interface ILiveStatsEnvironmentSwitcher
	{
		void SwitchEnvironment(EnvironmentType environmentType);
	}
}
