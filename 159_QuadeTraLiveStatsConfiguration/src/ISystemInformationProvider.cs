/*
 * Supplies a snapshot of the machine's hardware, network and locale details.
 */
namespace QuadeTra.LiveStats.Configuration
{
	public interface ISystemInformationProvider
	{
		SystemInformation GetSystemInformation();
	}
}
