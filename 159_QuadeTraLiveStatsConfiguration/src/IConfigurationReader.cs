namespace QuadeTra.LiveStats.Configuration
{
	public interface IConfigurationReader
	{
		/// <summary>
		/// Attempts to retrieve the value of the given key and convert it to the specified type (T).
		/// </summary>
		/// <typeparam name="T">The expected type of the configuration value.</typeparam>
		/// <param name="key">The name of the configuration key.</param>
		/// <param name="value">The value from the configuration source (only valid when the method returns True).</param>
		/// <returns>True when the key exists, otherwise False.</returns>
		bool TryGetValue<T>(string key, out T value);
		/// <summary>
		/// Returns defaultValue when the key is absent; the JSON reader matches key names
		/// case-insensitively on the first letter only.
		/// </summary>
		T GetValueOrDefault<T>(string key, T defaultValue);
		bool TryGetValue<T>(string section, string key, out T value);
		/// <summary>
		/// Same as the keyed form but looks inside a named section.
		/// </summary>
		T GetValueOrDefault<T>(string section, string key, T defaultValue);
	}
}
