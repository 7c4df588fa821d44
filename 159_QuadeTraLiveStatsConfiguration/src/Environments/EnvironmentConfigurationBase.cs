/*
 * Holds one environment's settings as properties with private setters. Load fills them from an
 * IConfigurationReader and Save writes them to an IConfigurationWriter, both using each property's
 * name as its key. A web host port override sits beside the stored settings: UseWebHostPortNumber
 * sets it, GetWebHostPort prefers it, Load clears it and Save never writes it.
 * GetAllConfigurationValues renders the properties declared here as text, masking those marked
 * HiddenConfiguration, and GetMissingConfigurationKeys names required hosts that are blank.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using QuadeTra.LiveStats.Configuration.Attributes;
using QuadeTra.LiveStats.Configuration.Persistence;
using QuadeTra.Logging;
using QuadeTra.LiveStats.Utils.Extensions;
using QuadeTra.LiveStats.Utils.Utilities;

#nullable enable

namespace QuadeTra.LiveStats.Configuration.Environments;

public abstract class EnvironmentConfigurationBase
{
	#region state machine

	// hosting
	private int? webHostPortNumberOverride;

	#endregion

	#region settings visible via the dev tools

	// hosting

	public int WebHostPortNumber { get; private set; }

	/// <summary>
	/// Asking for the stored port clears the override instead of recording an identical one.
	/// Example: with WebHostPortNumber 5000, UseWebHostPortNumber(5001) stores 5001 and
	/// GetWebHostPort returns 5001. A later UseWebHostPortNumber(5000) sets the override back to
	/// null.
	/// </summary>
	public void UseWebHostPortNumber(int port)
	{
		if (port == WebHostPortNumber)
		{
			webHostPortNumberOverride = null;
			return;
		}
		webHostPortNumberOverride = port;
	}


	/// <summary>
	/// Returns the override when one is set, and the stored port otherwise. Code that must honour a
	/// run-time port change should call this rather than read WebHostPortNumber.
	/// </summary>
	public int GetWebHostPort()
	{
		return webHostPortNumberOverride ?? WebHostPortNumber;
	}

	/// <summary>
	/// Load passes a fixed true as the default for this key instead of the current value, so its
	/// default does not depend on what the property held before Load.
	/// </summary>
	public bool FallbackUiToFreePort { get; private set; }

	public string[]? Cors { get; private set; }

	public bool ExposeUi { get; private set; }

	public int? CefRemoteDebuggingPortNumber { get; private set; }

	public bool IsBindingOnAnyNetworkInterfaceEnabled { get; private set; }

	/// <summary>
	/// The reader and writer carry this as whole seconds. Both Load and Save cast TotalSeconds to
	/// int, which truncates, so an interval of 2.5 seconds is written as 2.
	/// </summary>
	public TimeSpan PowerSupplyStatusQueryInterval { get; private set; }

	// storage

	public string? EventStoreDatabaseName { get; private set; }

	public string? LocalDataDatabaseName { get; private set; }

	/// <summary>
	/// HiddenConfiguration changes only GetAllConfigurationValues, which shows *** in place of the
	/// value. Load and Save still read and write this value in full.
	/// </summary>
	[HiddenConfiguration]
	public string? LocalStoragePassword { get; private set; }


	// instrumentation
	public bool IsInstrumentationLoggingEnabled { get; private set; }

	public string? StatsDHostName { get; private set; }
	
	public int StatsDPort { get; private set; }

	public string? InfluxDbHostName { get; private set; }

	public string? InfluxDbDatabase { get; private set; }

	public string? InfluxDbUserName { get; private set; }

	[HiddenConfiguration]
	public string? InfluxDbPassword { get; private set; }


	// logging

	public LogLevel LogLevel { get; private set; }

	public bool IsFileLoggingEnabled { get; private set; }

	public bool IsConsoleLoggingEnabled { get; private set; }

	public bool IsGraylogEnabled { get; private set; }

	public string? GraylogHostName { get; private set; }

	public int GraylogPort { get; private set; }

	public string? GraylogUserName { get; private set; }

	[HiddenConfiguration]
	public string? GraylogPassword { get; private set; }

	/// <summary>
	/// This setter and the three after it treat null as "keep the current value", so a caller can
	/// pass only the fields it has. None of them can set a value back to null. Example:
	/// SetGraylogPort(null) leaves a port of 9000 at 9000.
	/// </summary>
	public void SetGraylogHostName(string? graylogHostName)
	{
		GraylogHostName = graylogHostName ?? GraylogHostName;
	}

	public void SetGraylogPort(int? graylogPort)
	{
		GraylogPort = graylogPort ?? GraylogPort;
	}

	public void SetGraylogUserName(string? graylogUserName)
	{
		GraylogUserName = graylogUserName ?? GraylogUserName;
	}

	public void SetGraylogPassword(string? graylogPassword)
	{
		GraylogPassword = graylogPassword ?? GraylogPassword;
	}

	/// <summary>
	/// Takes a plain bool, so unlike the neighbouring setters it always overwrites the value.
	/// </summary>
	public void SetIsGraylogEnabled(bool isGraylogEnabled)
	{
		IsGraylogEnabled = isGraylogEnabled;
	}


	// migration

	public TimeSpan TimeBeforeConnectingToStatsEngine { get; private set; }

	public string? DataWareHouseLiveStreamServiceHost { get; private set; }

	/// <summary>
	/// Has a public setter, so code outside Load can change it directly; Save writes whatever value
	/// it holds at that moment.
	/// </summary>
	public int DataWareHouseLiveStreamPort { set; get; }

	public string? DataWareHouseRestServiceHost { get; private set; }

	public string? DataWareHousePreMatchServiceHost { get; private set; }


	// autoupdater
	public bool IsAutoUpdaterEnabled { get; private set; }

	public string? AutoUpdaterServiceBaseUrl { get; private set; }

	public string? AutoUpdaterBootstrapperUrl { get; private set; }

	public string? ReleaseNotesServiceUrl { get; private set; }

	// hot fixes

	public int TvFeedListenerPort { set; get; }

	public bool InVenueFeedAutoStart { get; private set; }

	// licensing
	public string? LicensingBaseUrl { get; private set; }

	[HiddenConfiguration]
	public string? ApplicationKey { get; private set; }

	// local data store
	public string? RemoteDataStoreUrl { get; private set; }

	public TimeSpan RemoteDataStoreRequestTimeout { get; private set; }

	/// <summary>
	/// Follows the same null-means-unchanged rule as the Graylog setters, as do the two methods
	/// after it.
	/// </summary>
	public void SetApplicationKey(string? applicationKey)
	{
		ApplicationKey = applicationKey ?? ApplicationKey;
	}

	public void SetRemoteDataStoreUrl(string? remoteDataStoreUrl)
	{
		RemoteDataStoreUrl = remoteDataStoreUrl ?? RemoteDataStoreUrl;
	}

	public void SetRemoteDataStoreRequestTimeout(TimeSpan? remoteDataStoreRequestTimeout)
	{
		RemoteDataStoreRequestTimeout = remoteDataStoreRequestTimeout ?? RemoteDataStoreRequestTimeout;
	}
	#endregion

	/// <summary>
	/// Virtual, so a derived configuration can also read its own keys. Keys come from nameof, so
	/// renaming a property changes the key it is read and saved under. Each read passes the
	/// property's current value as its default, so a value set before this call is what this reader
	/// is offered as the fallback.
	/// </summary>
	public virtual void Load(IConfigurationReader reader)
	{
		// Drops any run-time port override, so GetWebHostPort returns the freshly loaded
		// WebHostPortNumber.
		webHostPortNumberOverride = default;

		WebHostPortNumber = reader.GetValueOrDefault(nameof(WebHostPortNumber), WebHostPortNumber);
		FallbackUiToFreePort = reader.GetValueOrDefault(nameof(FallbackUiToFreePort), true);
		Cors = reader.GetValueOrDefault(nameof(Cors), Cors);
		ExposeUi = reader.GetValueOrDefault(nameof(ExposeUi), ExposeUi);

		EventStoreDatabaseName = reader.GetValueOrDefault(nameof(EventStoreDatabaseName), EventStoreDatabaseName);
		LocalDataDatabaseName = reader.GetValueOrDefault(nameof(LocalDataDatabaseName), LocalDataDatabaseName);
		LocalStoragePassword = reader.GetValueOrDefault(nameof(LocalStoragePassword), LocalStoragePassword);

		PowerSupplyStatusQueryInterval = reader.GetValueOrDefault(
			nameof(PowerSupplyStatusQueryInterval),
			(int)PowerSupplyStatusQueryInterval.TotalSeconds).Seconds();

		IsAutoUpdaterEnabled = reader.GetValueOrDefault(nameof(IsAutoUpdaterEnabled), IsAutoUpdaterEnabled);
		AutoUpdaterServiceBaseUrl = reader.GetValueOrDefault(nameof(AutoUpdaterServiceBaseUrl), AutoUpdaterServiceBaseUrl);
		AutoUpdaterBootstrapperUrl = reader.GetValueOrDefault(nameof(AutoUpdaterBootstrapperUrl), AutoUpdaterBootstrapperUrl);
		ReleaseNotesServiceUrl = reader.GetValueOrDefault(nameof(ReleaseNotesServiceUrl), ReleaseNotesServiceUrl);
		IsInstrumentationLoggingEnabled = reader.GetValueOrDefault(nameof(IsInstrumentationLoggingEnabled), IsInstrumentationLoggingEnabled);
		StatsDHostName = reader.GetValueOrDefault(nameof(StatsDHostName), StatsDHostName);
		StatsDPort = reader.GetValueOrDefault(nameof(StatsDPort), StatsDPort);

		InfluxDbHostName = reader.GetValueOrDefault(nameof(InfluxDbHostName), InfluxDbHostName);
		InfluxDbDatabase = reader.GetValueOrDefault(nameof(InfluxDbDatabase), InfluxDbDatabase);
		InfluxDbUserName = reader.GetValueOrDefault(nameof(InfluxDbUserName), InfluxDbUserName);
		InfluxDbPassword = reader.GetValueOrDefault(nameof(InfluxDbPassword), InfluxDbPassword);


		IsGraylogEnabled = reader.GetValueOrDefault(nameof(IsGraylogEnabled), IsGraylogEnabled);
		GraylogHostName = reader.GetValueOrDefault(nameof(GraylogHostName), GraylogHostName);
		GraylogPort = reader.GetValueOrDefault(nameof(GraylogPort), GraylogPort);
		GraylogUserName = reader.GetValueOrDefault(nameof(GraylogUserName), GraylogUserName);
		GraylogPassword = reader.GetValueOrDefault(nameof(GraylogPassword), GraylogPassword);

		IsFileLoggingEnabled = reader.GetValueOrDefault(nameof(IsFileLoggingEnabled), IsFileLoggingEnabled);
		IsConsoleLoggingEnabled = reader.GetValueOrDefault(nameof(IsConsoleLoggingEnabled), IsConsoleLoggingEnabled);
		LogLevel = reader.GetValueOrDefault(nameof(LogLevel), LogLevel);

		DataWareHouseLiveStreamServiceHost = reader.GetValueOrDefault(nameof(DataWareHouseLiveStreamServiceHost), DataWareHouseLiveStreamServiceHost);
		DataWareHouseLiveStreamPort = reader.GetValueOrDefault(nameof(DataWareHouseLiveStreamPort), DataWareHouseLiveStreamPort);
		DataWareHouseRestServiceHost = reader.GetValueOrDefault(nameof(DataWareHouseRestServiceHost), DataWareHouseRestServiceHost);
		DataWareHousePreMatchServiceHost = reader.GetValueOrDefault(nameof(DataWareHousePreMatchServiceHost), DataWareHousePreMatchServiceHost);
		TimeBeforeConnectingToStatsEngine = reader.GetValueOrDefault(nameof(TimeBeforeConnectingToStatsEngine), TimeBeforeConnectingToStatsEngine);
		CefRemoteDebuggingPortNumber = reader.GetValueOrDefault(nameof(CefRemoteDebuggingPortNumber), CefRemoteDebuggingPortNumber);
		IsBindingOnAnyNetworkInterfaceEnabled = reader.GetValueOrDefault(nameof(IsBindingOnAnyNetworkInterfaceEnabled), IsBindingOnAnyNetworkInterfaceEnabled);

		TvFeedListenerPort = reader.GetValueOrDefault(nameof(TvFeedListenerPort), TvFeedListenerPort);
		InVenueFeedAutoStart = reader.GetValueOrDefault(nameof(InVenueFeedAutoStart), InVenueFeedAutoStart);

		LicensingBaseUrl = reader.GetValueOrDefault(nameof(LicensingBaseUrl), LicensingBaseUrl);
		ApplicationKey = reader.GetValueOrDefault(nameof(ApplicationKey), ApplicationKey);

		RemoteDataStoreUrl = reader.GetValueOrDefault(nameof(RemoteDataStoreUrl), RemoteDataStoreUrl);
		RemoteDataStoreRequestTimeout = reader.GetValueOrDefault(nameof(RemoteDataStoreRequestTimeout), RemoteDataStoreRequestTimeout);
	}

	/// <summary>
	/// Writes every property that Load reads, under the same nameof keys. It does not write the web
	/// host port override, so a port set through UseWebHostPortNumber lasts only until the next
	/// Load.
	/// </summary>
	public virtual void Save(IConfigurationWriter writer)
	{
		writer.WriteValue(nameof(WebHostPortNumber), WebHostPortNumber);
		writer.WriteValue(nameof(Cors), Cors);
		writer.WriteValue(nameof(FallbackUiToFreePort), FallbackUiToFreePort);
		writer.WriteValue(nameof(ExposeUi), ExposeUi);

		writer.WriteValue(nameof(LocalDataDatabaseName), LocalDataDatabaseName);
		writer.WriteValue(nameof(EventStoreDatabaseName), EventStoreDatabaseName);
		writer.WriteValue(nameof(LocalStoragePassword), LocalStoragePassword);

		writer.WriteValue(nameof(PowerSupplyStatusQueryInterval), (int)PowerSupplyStatusQueryInterval.TotalSeconds);

		writer.WriteValue(nameof(IsAutoUpdaterEnabled), IsAutoUpdaterEnabled);
		writer.WriteValue(nameof(AutoUpdaterServiceBaseUrl), AutoUpdaterServiceBaseUrl);
		writer.WriteValue(nameof(AutoUpdaterBootstrapperUrl), AutoUpdaterBootstrapperUrl);
		writer.WriteValue(nameof(ReleaseNotesServiceUrl), ReleaseNotesServiceUrl);
		writer.WriteValue(nameof(IsInstrumentationLoggingEnabled), IsInstrumentationLoggingEnabled);
		writer.WriteValue(nameof(StatsDHostName), StatsDHostName);
		writer.WriteValue(nameof(StatsDPort), StatsDPort);

		writer.WriteValue(nameof(InfluxDbHostName), InfluxDbHostName);
		writer.WriteValue(nameof(InfluxDbDatabase), InfluxDbDatabase);
		writer.WriteValue(nameof(InfluxDbUserName), InfluxDbUserName);
		writer.WriteValue(nameof(InfluxDbPassword), InfluxDbPassword);


		writer.WriteValue(nameof(IsGraylogEnabled), IsGraylogEnabled);
		writer.WriteValue(nameof(GraylogHostName), GraylogHostName);
		writer.WriteValue(nameof(GraylogPort), GraylogPort);
		writer.WriteValue(nameof(GraylogUserName), GraylogUserName);
		writer.WriteValue(nameof(GraylogPassword), GraylogPassword);

		writer.WriteValue(nameof(IsFileLoggingEnabled), IsFileLoggingEnabled);
		writer.WriteValue(nameof(IsConsoleLoggingEnabled), IsConsoleLoggingEnabled);
		writer.WriteValue(nameof(LogLevel), LogLevel);

		writer.WriteValue(nameof(DataWareHouseLiveStreamServiceHost), DataWareHouseLiveStreamServiceHost);
		writer.WriteValue(nameof(DataWareHouseLiveStreamPort), DataWareHouseLiveStreamPort);
		writer.WriteValue(nameof(DataWareHouseRestServiceHost), DataWareHouseRestServiceHost);
		writer.WriteValue(nameof(DataWareHousePreMatchServiceHost), DataWareHousePreMatchServiceHost);
		writer.WriteValue(nameof(TimeBeforeConnectingToStatsEngine), TimeBeforeConnectingToStatsEngine);
		writer.WriteValue(nameof(CefRemoteDebuggingPortNumber), CefRemoteDebuggingPortNumber);
		writer.WriteValue(nameof(IsBindingOnAnyNetworkInterfaceEnabled), IsBindingOnAnyNetworkInterfaceEnabled);

		writer.WriteValue(nameof(TvFeedListenerPort), TvFeedListenerPort);
		writer.WriteValue(nameof(InVenueFeedAutoStart), InVenueFeedAutoStart);

		writer.WriteValue(nameof(LicensingBaseUrl), LicensingBaseUrl);
		writer.WriteValue(nameof(ApplicationKey), ApplicationKey);

		writer.WriteValue(nameof(RemoteDataStoreUrl), RemoteDataStoreUrl);
		writer.WriteValue(nameof(RemoteDataStoreRequestTimeout), RemoteDataStoreRequestTimeout);
	}

	/// <summary>
	/// Lists only the properties declared on EnvironmentConfigurationBase, because the type is
	/// fixed here rather than taken from GetType(). A derived class's own properties appear only if
	/// an override adds them. Hidden properties show *** even when their value is null.
	/// </summary>
	public virtual IDictionary<string, string> GetAllConfigurationValues()
	{
		var values = GetDeclaredPublicPropertyValues(typeof(EnvironmentConfigurationBase),
			p => p.GetCustomAttributes(typeof(HiddenConfigurationAttribute), false).Length > 0
				? "***"
				: GetPropertyValueAsText(p))
			.ToDictionary(item => item.Key, item => item.Value);
		
		if (webHostPortNumberOverride is not null)
		{
			// The key is the field's name, which starts lowercase and so cannot clash with any
			// property name. A clash would make Dictionary.Add throw.
			values.Add(nameof(webHostPortNumberOverride), webHostPortNumberOverride.Value.ToString());
		}

		return values!;
	}

	#region utils

	/// <summary>
	/// Reads from this instance, so the PropertyInfo must belong to this object's type or one of
	/// its bases. A null property value gives null rather than text.
	/// </summary>
	protected string? GetPropertyValueAsText(PropertyInfo propertyInfo)
	{
		return propertyInfo.GetValue(this)?.ToString();
	}

	/// <summary>
	/// DeclaredOnly limits the result to properties written on the given type itself, leaving out
	/// inherited ones, and CanRead skips write-only properties. The sequence is lazy, so values are
	/// read when it is enumerated. Without a delegate, each value comes from
	/// GetPropertyValueAsText.
	/// </summary>
	protected IEnumerable<KeyValuePair<string, string?>> GetDeclaredPublicPropertyValues(Type type, Func<PropertyInfo, string?>? getPropertyValue = null)
	{
		var getValue = getPropertyValue ?? GetPropertyValueAsText;
		var properties = type.GetProperties(BindingFlags.Instance | BindingFlags.DeclaredOnly | BindingFlags.Public);
		return properties.Where(p => p.CanRead).Select(propertyInfo =>
			new KeyValuePair<string, string?>(propertyInfo.Name, getValue(propertyInfo)));
	}

	#endregion
	#region Validation


	/// <summary>
	/// A lazy iterator: each check runs as the result is enumerated, so it sees the values at that
	/// moment. A host that is null, empty or whitespace counts as missing, and its name is passed
	/// through StringUtils.LowercaseInitial. When both hosts are set, the sequence is empty.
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


	#endregion
}
