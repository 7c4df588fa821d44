/*
 * Manages one environment's directory, which holds an environment.json details file, a storage
 * folder and config/config.json. Use prepares the environment in order: it creates the folders,
 * loads the configuration (cleared, then defaults, then the file on top) and stamps the access
 * time into environment.json. Derived classes supply the defaults reader and the mapping between
 * their settings and the readers and writers. Saved configuration holds only values that differ
 * from the defaults.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace QuadeTra.LiveStats.Configuration
{
	public abstract class LiveStatsEnvironmentBase
	{
		protected const string StorageDirectoryName = "storage";
		protected const string ConfigDirectoryName = "config";
		protected const string ConfigFileName = "config.json";
		protected internal const string EnvironmentJsonFileName = "environment.json";
		protected abstract IConfigurationReader GetDefaultsReader();
		protected abstract void WriteConfiguration(IConfigurationWriter writer);
		protected abstract void ReadConfiguration(IConfigurationReader reader);
		protected abstract void ClearConfiguration();
		public EnvironmentDetails Details { get; }
		public string DirectoryPath { get; }
		public string EnvironmentFilePath => Path.Combine(this.DirectoryPath, EnvironmentJsonFileName);
		public string StorageDirectoryPath => Path.Combine(this.DirectoryPath, StorageDirectoryName);
		public string ConfigDirectoryPath => Path.Combine(this.DirectoryPath, ConfigDirectoryName);
		public string ConfigFilePath => Path.Combine(this.ConfigDirectoryPath, ConfigFileName);

		protected LiveStatsEnvironmentBase(EnvironmentDetails details, string directoryPath)
		{
			this.Details = details;
			this.DirectoryPath = directoryPath;
		}

		/// <summary>
		/// The directories must exist first, because saving the configuration writes into the
		/// config folder.
		/// </summary>
		public void Use()
		{
			this.EnsureEnvironmentDirectoriesExist();
			this.EnsureConfigurationExists();
			this.SaveEnvironmentJson();
		}

		public void SaveEnvironmentJson()
		{
			// Stamped in UTC; the factory sorts environments by this value, newest first.
			this.Details.LastAccessedDate = DateTime.UtcNow;
			var jsonString = JsonConvert.SerializeObject(this.Details);
			File.WriteAllText(this.EnvironmentFilePath, jsonString);
		}

		/// <summary>
		/// Writes through a decorator that drops values equal to the defaults, so config.json holds
		/// only overrides and defaults still apply to every key that is not overridden.
		/// </summary>
		public void SaveConfiguration()
		{
			var baseWriter = new JsonConfigurationWriter();
			var defaults = this.GetDefaultsReader();
			var customWriter = new CustomConfigurationWriterDecorator(baseWriter, defaults);
			this.WriteConfiguration(customWriter);
			baseWriter.SaveToFile(this.ConfigFilePath);
		}

		private void EnsureEnvironmentDirectoriesExist()
		{
			Directory.CreateDirectory(this.StorageDirectoryPath);
			Directory.CreateDirectory(this.ConfigDirectoryPath);
		}

		private void EnsureConfigurationExists()
		{
			// Clearing first means no value from an earlier load survives. The file is read after
			// the defaults, so its values take precedence.
			this.ClearConfiguration();
			// Load defaults
			this.ReadConfiguration(this.GetDefaultsReader());

			var configFilePath = this.ConfigFilePath;
			// When there is no file yet, one is created. Because the values were just read from
			// the defaults, only keys whose current value differs from the defaults reader's
			// result are written.
			if (File.Exists(configFilePath))
			{
				var fileReader = JsonConfigurationReader.FromFile(configFilePath);
				this.ReadConfiguration(fileReader);
			}
			else
			{
				// Save defaults
				this.SaveConfiguration();
			}
		}

		internal static string GetEnvironmentDirectoryName(EnvironmentType environmentType)
		{
			switch (environmentType)
			{
				case EnvironmentType.Production:
					return "PROD";
				case EnvironmentType.Uat:
					return "UAT";
				case EnvironmentType.Test:
					return "TEST";
				default:
					throw new ArgumentOutOfRangeException(nameof(environmentType), environmentType, null);
			}
		}

		/// <summary>
		/// Compares each value with the defaults reader's value for the same section and key, using
		/// default(T) when the key is absent, and forwards only the values that differ. A key that
		/// matches its default is skipped, and one that differs is written.
		/// </summary>
		private class CustomConfigurationWriterDecorator : IConfigurationWriter
		{
			private readonly IConfigurationWriter writer;
			private readonly IConfigurationReader defaultsReader;

			public CustomConfigurationWriterDecorator(IConfigurationWriter writer, IConfigurationReader defaultsReader)
			{
				this.defaultsReader = defaultsReader;
				this.writer = writer;
			}

			public void WriteValue<T>(string section, string key, T value)
			{
				var defaultValue = defaultsReader.GetValueOrDefault<T>(section, key, default);
				if (!EqualityComparer<T>.Default.Equals(defaultValue, value))
				{
					this.writer.WriteValue(section, key, value);
				}
			}

			public void WriteValue<T>(string key, T value)
			{
				var defaultValue = defaultsReader.GetValueOrDefault<T>(key, default);
				if (!EqualityComparer<T>.Default.Equals(defaultValue, value))
				{
					this.writer.WriteValue(key, value);
				}
			}
		}
	}
}
