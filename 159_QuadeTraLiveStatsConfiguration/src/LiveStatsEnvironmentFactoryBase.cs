/*
 * Finds and creates environments on disk. The non-generic base scans each immediate subdirectory
 * of a root for environment.json and builds an environment from every file that deserializes. The
 * generic base supplies the construction step, orders the environments it finds by last access,
 * and derives a new environment's directory from its type.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using QuadeTra.Logging;
using Newtonsoft.Json;

namespace QuadeTra.LiveStats.Configuration
{
	public abstract class LiveStatsEnvironmentFactoryBase
	{
		private static readonly ILogger Logger = LoggerManager.GetLogger<LiveStatsEnvironmentFactoryBase>();

		/// <summary>
		/// This is an iterator, so the root is listed only when enumeration starts, and a missing
		/// root throws at that point. Subdirectories without environment.json are skipped, as are
		/// those whose file fails to load or deserializes to null.
		/// </summary>
		protected IEnumerable<T> ScanDirectory<T>(string rootDirectoryPath, Func<EnvironmentDetails, string, T> constructEnvironment)
		{
			var environmentDirectories = Directory.GetDirectories(rootDirectoryPath);

			foreach (var directory in environmentDirectories)
			{
				var environmentJsonFilePath = Path.Combine(directory, LiveStatsEnvironmentBase.EnvironmentJsonFileName);
				if (File.Exists(environmentJsonFilePath))
				{
					var details = TryLoadEnvironmentDetails(environmentJsonFilePath);
					if (details != null)
					{
						yield return constructEnvironment(details, directory);
					}
				}
			}
		}

		/// <summary>
		/// Any read or parse error is logged and turned into null, so one bad file does not stop
		/// the scan.
		/// </summary>
		private static EnvironmentDetails TryLoadEnvironmentDetails(string environmentJsonFileFullPath)
		{
			try
			{
				var environmentJsonText = File.ReadAllText(environmentJsonFileFullPath);
				var details = JsonConvert.DeserializeObject<EnvironmentDetails>(environmentJsonText);
				return details;
			}
			catch (Exception e)
			{
				Logger.Error(e, "Error loading environment config file {0}", environmentJsonFileFullPath);
				return null;
			}
		}
	}

	public abstract class LiveStatsEnvironmentFactoryBase<TLiveStatsEnvironment, TEnvironmentConfiguration>
		: LiveStatsEnvironmentFactoryBase, ILiveStatsEnvironmentFactory<TLiveStatsEnvironment, TEnvironmentConfiguration>
		where TLiveStatsEnvironment : LiveStatsEnvironmentBase<TEnvironmentConfiguration>
		where TEnvironmentConfiguration : EnvironmentConfigurationBase, new()
	{
		public abstract TLiveStatsEnvironment CreateLiveStatsEnvironment(EnvironmentDetails details, string environmentDirectoryPath);

		public TLiveStatsEnvironment[] GetExistingEnvironments(string rootDirectoryPath)
		{
			// The most recently accessed environments come first.
			return this.ScanDirectory<TLiveStatsEnvironment>(rootDirectoryPath, this.CreateLiveStatsEnvironment)
				.OrderByDescending(e => e.Details.LastAccessedDate).ToArray();
		}

		public TLiveStatsEnvironment CreateLiveStatsEnvironment(EnvironmentType type, string rootDirectoryPath)
		{
			// The directory is the root plus PROD, UAT or TEST, and the details take the current
			// UTC time as their last access.
			var subDirectory = LiveStatsEnvironmentBase.GetEnvironmentDirectoryName(type);
			var directoryPath = Path.Combine(rootDirectoryPath, subDirectory);
			var details = new EnvironmentDetails(type, DateTime.UtcNow);
			return this.CreateLiveStatsEnvironment(details, directoryPath);
		}
	}
}
