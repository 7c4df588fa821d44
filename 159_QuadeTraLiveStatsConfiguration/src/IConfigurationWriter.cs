/*
 * Stores configuration values by key, optionally grouped under a section.
 */
namespace QuadeTra.LiveStats.Configuration
{
	public interface IConfigurationWriter
	{
		void WriteValue<T>(string section, string key, T value);
		void WriteValue<T>(string key, T value);
	}
}
