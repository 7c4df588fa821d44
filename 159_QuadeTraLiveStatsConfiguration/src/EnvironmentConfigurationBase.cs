/*
 * Holds the application's environment-wide settings and moves them to and from a key/value store.
 * Load fills each property from an IConfigurationReader. When a key is absent, the property keeps
 * its current value, so several readers can be applied in turn and later ones override earlier
 * ones. Save writes the same keys back through an IConfigurationWriter under the property names.
 * GetAllConfigurationValues reflects over the properties for display and masks those marked
 * HiddenConfiguration, while GetMissingConfigurationKeys reports required hosts that are still
 * blank.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using QuadeTra.LiveStats.Configuration.Attributes;
using QuadeTra.LiveStats.Utils.Extensions;
using QuadeTra.LiveStats.Utils.Utilities;

namespace QuadeTra.LiveStats.Configuration
{
	public abstract class EnvironmentConfigurationBase
	{
		/// <summary>
		/// Session-only port that GetWebHostPort returns in place of WebHostPortNumber; it is never
		/// saved, and Load clears it.
		/// </summary>
		private int? webHostPortNumberOverride;
		public int WebHostPortNumber { get; private set; }
		/// <summary>
		/// An override is set only when the port differs from the configured one. Passing the
		/// configured port clears any override, so GetWebHostPort falls back to WebHostPortNumber.
		/// For example, with 8080 configured, passing 9000 sets the override and a later 8080
		/// removes it.
		/// </summary>
		public void UseWebHostPortNumber(int port)
		{
			if (port != this.WebHostPortNumber)
			{
				this.webHostPortNumberOverride = port;
			}
			else
			{
				this.webHostPortNumberOverride = null;
			}
		}
		/// <summary>
		/// Gives the override when one is present, otherwise the loaded port.
		/// </summary>
		public int GetWebHostPort() => this.webHostPortNumberOverride ?? this.WebHostPortNumber;
		public int? CefRemoteDebuggingPortNumber { get; private set; }
		public bool IsBindingOnAnyNetworkInterfaceEnabled { get; private set; }
		public System.TimeSpan PowerSupplyStatusQueryInterval { get; private set; }
		public string EventStoreDatabaseName { get; private set; }
		public string LocalDataDatabaseName { get; private set; }
		public bool IsInstrumentationLoggingEnabled { get; private set; }
		public string StatsDHostName { get; private set; }
		public int StatsDPort { get; private set; }
		public string GraylogHostName { get; private set; }
		public int GraylogPort { get; private set; }
		public string GraylogUserName { get; private set; }
		/// <summary>
		/// Marked hidden so that GetPropertyValueAsText reports it as *** instead of its value.
		/// </summary>
		[HiddenConfiguration]
		public string GraylogPassword { get; private set; }
		public System.TimeSpan TimeBeforeConnectingToStatsEngine { get; private set; }
		public string DataWareHouseLiveStreamServiceHost { get; private set; }
		/// <summary>
		/// This property and TvFeedListenerPort have public setters, so callers can change them
		/// before Save.
		/// </summary>
		public int DataWareHouseLiveStreamPort { get; set; }
		public string DataWareHouseRestServiceHost { get; private set; }
		public string DataWareHousePreMatchServiceHost { get; private set; }
		public bool IsAutoUpdaterEnabled { get; private set; }
		public string AutoUpdaterServiceBaseUrl { get; private set; }
		public string AutoUpdaterBootstrapperUrl { get; private set; }
		public int TvFeedListenerPort { get; set; }
		public bool InVenueFeedAutoStart { get; private set; }
		public string LicensingBaseUrl { get; private set; }
		/// <summary>
		/// Each key is read with the current property value as its fallback, so a key absent from
		/// the reader leaves the property unchanged. The method is virtual so that derived
		/// configurations can read their own keys.
		/// </summary>
		public virtual void Load(IConfigurationReader reader)
		{
			// Drops any runtime port override so that the freshly loaded WebHostPortNumber takes
			// effect.
			this.webHostPortNumberOverride = null;
			WebHostPortNumber = reader.GetValueOrDefault<int>("WebHostPortNumber", WebHostPortNumber);
			EventStoreDatabaseName = reader.GetValueOrDefault<string>("EventStoreDatabaseName", EventStoreDatabaseName);
			LocalDataDatabaseName = reader.GetValueOrDefault<string>("LocalDataDatabaseName", LocalDataDatabaseName);
			// The value is stored as whole seconds. The current interval is truncated to an int
			// for the fallback, and the number read is turned back into a TimeSpan with Seconds,
			// so 90.7 seconds becomes 90.
			PowerSupplyStatusQueryInterval = reader.GetValueOrDefault<int>("PowerSupplyStatusQueryInterval", (int) PowerSupplyStatusQueryInterval.TotalSeconds).Seconds();
			IsAutoUpdaterEnabled = reader.GetValueOrDefault<bool>("IsAutoUpdaterEnabled", IsAutoUpdaterEnabled);
			AutoUpdaterServiceBaseUrl = reader.GetValueOrDefault<string>("AutoUpdaterServiceBaseUrl", AutoUpdaterServiceBaseUrl);
			AutoUpdaterBootstrapperUrl = reader.GetValueOrDefault<string>("AutoUpdaterBootstrapperUrl", AutoUpdaterBootstrapperUrl);
			IsInstrumentationLoggingEnabled = reader.GetValueOrDefault<bool>("IsInstrumentationLoggingEnabled", IsInstrumentationLoggingEnabled);
			StatsDHostName = reader.GetValueOrDefault<string>("StatsDHostName", StatsDHostName);
			StatsDPort = reader.GetValueOrDefault<int>("StatsDPort", StatsDPort);
			GraylogHostName = reader.GetValueOrDefault<string>("GraylogHostName", GraylogHostName);
			GraylogPort = reader.GetValueOrDefault<int>("GraylogPort", GraylogPort);
			GraylogUserName = reader.GetValueOrDefault<string>("GraylogUserName", GraylogUserName);
			GraylogPassword = reader.GetValueOrDefault<string>("GraylogPassword", GraylogPassword);
			DataWareHouseLiveStreamServiceHost = reader.GetValueOrDefault<string>("DataWareHouseLiveStreamServiceHost", DataWareHouseLiveStreamServiceHost);
			DataWareHouseLiveStreamPort = reader.GetValueOrDefault<int>("DataWareHouseLiveStreamPort", DataWareHouseLiveStreamPort);
			DataWareHouseRestServiceHost = reader.GetValueOrDefault<string>("DataWareHouseRestServiceHost", DataWareHouseRestServiceHost);
			DataWareHousePreMatchServiceHost = reader.GetValueOrDefault<string>("DataWareHousePreMatchServiceHost", DataWareHousePreMatchServiceHost);
			TimeBeforeConnectingToStatsEngine = reader.GetValueOrDefault<System.TimeSpan>("TimeBeforeConnectingToStatsEngine", TimeBeforeConnectingToStatsEngine);
			CefRemoteDebuggingPortNumber = reader.GetValueOrDefault<int?>("CefRemoteDebuggingPortNumber", CefRemoteDebuggingPortNumber);
			IsBindingOnAnyNetworkInterfaceEnabled = reader.GetValueOrDefault<bool>("IsBindingOnAnyNetworkInterfaceEnabled", IsBindingOnAnyNetworkInterfaceEnabled);
			TvFeedListenerPort = reader.GetValueOrDefault<int>("TvFeedListenerPort", TvFeedListenerPort);
			InVenueFeedAutoStart = reader.GetValueOrDefault<bool>("InVenueFeedAutoStart", InVenueFeedAutoStart);
			LicensingBaseUrl = reader.GetValueOrDefault<string>("LicensingBaseUrl", LicensingBaseUrl);
		}

		/// <summary>
		/// Writes every key that Load reads, under the same property names via nameof, so a saved
		/// file reads back into the same values. The port override is not written.
		/// </summary>
		public virtual void Save(IConfigurationWriter writer)
		{
			writer.WriteValue<int>(nameof(WebHostPortNumber), WebHostPortNumber);
			writer.WriteValue<string>(nameof(LocalDataDatabaseName), LocalDataDatabaseName);
			writer.WriteValue<string>(nameof(EventStoreDatabaseName), EventStoreDatabaseName);
			// Truncated to whole seconds, matching how Load reads the value back.
			writer.WriteValue<int>(nameof(PowerSupplyStatusQueryInterval), (int) PowerSupplyStatusQueryInterval.TotalSeconds);
			writer.WriteValue<bool>(nameof(IsAutoUpdaterEnabled), IsAutoUpdaterEnabled);
			writer.WriteValue<string>(nameof(AutoUpdaterServiceBaseUrl), AutoUpdaterServiceBaseUrl);
			writer.WriteValue<string>(nameof(AutoUpdaterBootstrapperUrl), AutoUpdaterBootstrapperUrl);
			writer.WriteValue<bool>(nameof(IsInstrumentationLoggingEnabled), IsInstrumentationLoggingEnabled);
			writer.WriteValue<string>(nameof(StatsDHostName), StatsDHostName);
			writer.WriteValue<int>(nameof(StatsDPort), StatsDPort);
			writer.WriteValue<string>(nameof(GraylogHostName), GraylogHostName);
			writer.WriteValue<int>(nameof(GraylogPort), GraylogPort);
			writer.WriteValue<string>(nameof(GraylogUserName), GraylogUserName);
			writer.WriteValue<string>(nameof(GraylogPassword), GraylogPassword);
			writer.WriteValue<string>(nameof(DataWareHouseLiveStreamServiceHost), DataWareHouseLiveStreamServiceHost);
			writer.WriteValue<int>(nameof(DataWareHouseLiveStreamPort), DataWareHouseLiveStreamPort);
			writer.WriteValue<string>(nameof(DataWareHouseRestServiceHost), DataWareHouseRestServiceHost);
			writer.WriteValue<string>(nameof(DataWareHousePreMatchServiceHost), DataWareHousePreMatchServiceHost);
			writer.WriteValue<System.TimeSpan>(nameof(TimeBeforeConnectingToStatsEngine), TimeBeforeConnectingToStatsEngine);
			writer.WriteValue<int?>(nameof(CefRemoteDebuggingPortNumber), CefRemoteDebuggingPortNumber);
			writer.WriteValue<bool>(nameof(IsBindingOnAnyNetworkInterfaceEnabled), IsBindingOnAnyNetworkInterfaceEnabled);
			writer.WriteValue<int>(nameof(TvFeedListenerPort), TvFeedListenerPort);
			writer.WriteValue<bool>(nameof(InVenueFeedAutoStart), InVenueFeedAutoStart);
			writer.WriteValue<string>(nameof(LicensingBaseUrl), LicensingBaseUrl);
		}

		/// <summary>
		/// Only properties declared on this base type are listed, so properties added by a derived
		/// class appear only if an override adds them. Hidden properties show as ***, and null
		/// values map to null. When a port override is active, it is added under its own key.
		/// </summary>
		public virtual IDictionary<string, string> GetAllConfigurationValues()
		{
			var result = this.GetDeclaredPublicPropertyValues(typeof(EnvironmentConfigurationBase), GetPropertyValueAsText).ToDictionary(item => item.Key, item => item.Value);
			if (this.webHostPortNumberOverride.HasValue)
			{
				result.Add("webHostPortNumberOverride", this.webHostPortNumberOverride.Value.ToString());
			}
			return result;
		}

		/// <summary>
		/// Returns *** for properties that carry HiddenConfigurationAttribute directly (inherited
		/// attributes are ignored); otherwise returns the value's ToString, or null when the value
		/// is null.
		/// </summary>
		protected string GetPropertyValueAsText(PropertyInfo propertyInfo)
		{
			var customAttributes = propertyInfo.GetCustomAttributes(typeof(HiddenConfigurationAttribute), false);
			return customAttributes.Length == 0 ? propertyInfo.GetValue(this)?.ToString() : "***";
		}

		/// <summary>
		/// Lists the readable public instance properties declared directly on the given type, not
		/// inherited ones. Each name is paired with its text from getPropertyValue, or from
		/// GetPropertyValueAsText when none is given. The sequence is lazy, so the values are read
		/// only when it is enumerated.
		/// </summary>
		protected IEnumerable<KeyValuePair<string, string>> GetDeclaredPublicPropertyValues(System.Type type, System.Func<PropertyInfo, string> getPropertyValue = null)
		{
			var getValue = getPropertyValue ?? GetPropertyValueAsText;
			return type.GetProperties(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public).Where(p => p.CanRead).Select(propertyInfo => new KeyValuePair<string, string>(propertyInfo.Name, getValue(propertyInfo)));
		}

		/// <summary>
		/// Lazily yields the key, with its first letter lowercased as in the JSON files, for each
		/// data-warehouse host that is null, empty or whitespace. An empty sequence means both
		/// hosts are set.
		/// </summary>
		public IEnumerable<string> GetMissingConfigurationKeys()
		{
			if (string.IsNullOrWhiteSpace(DataWareHouseRestServiceHost))
			{
				yield return StringUtils.LowercaseInitial(nameof(DataWareHouseRestServiceHost));
			}
			if (string.IsNullOrWhiteSpace(DataWareHouseLiveStreamServiceHost))
			{
				yield return StringUtils.LowercaseInitial(nameof(DataWareHouseLiveStreamServiceHost));
			}
		}
	}
}
