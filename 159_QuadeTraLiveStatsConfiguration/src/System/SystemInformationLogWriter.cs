using System.Net;
using System.Net.Sockets;
using System.Text;
using QuadeTra.LiveStats.Configuration.Environments;
using QuadeTra.Logging;

namespace QuadeTra.LiveStats.Configuration.System;

/// <summary>
/// Writes system information to log
/// </summary>
public sealed class SystemInformationLogWriter
{
    /// <summary>
    /// Sorted by key so the log lists entries alphabetically, and writing a key again replaces its
    /// value.
    /// </summary>
    private readonly SortedDictionary<string, string> _specsList;

    public SystemInformationLogWriter()
    {
        _specsList = new SortedDictionary<string, string>();
    }

    public SystemInformationLogWriter AddIpAddress()
    {
        var ipAddress = Dns
            .GetHostEntry(Dns.GetHostName()).AddressList
            .Where(a => a.AddressFamily == AddressFamily.InterNetwork)
            .Select(a => a.ToString())
            .ToArray();

        _specsList["All IP Addresses"] = string.Join(";", ipAddress);

        return this;
    }
    
    /// <summary>
    /// Adds data from Global Configuration Manager to list of System info
    /// </summary>
    /// <param name="globalConfigurationManager"></param>
    /// <returns>SystemInformationLogWriter with appended data</returns>
    public SystemInformationLogWriter AddDataFrom(IGlobalConfigurationManager globalConfigurationManager)
    {
        // A null manager or configuration adds nothing.
        var globalConfiguration = globalConfigurationManager?.Configuration;
        
        if (globalConfiguration != null)
        {
            _specsList["Application Language"] = globalConfiguration.UiLanguage.ToString();
        }
        
        return this;
    }

    /// <summary>
    /// Adds data from System Information Provider to list of System info
    /// </summary>
    /// <param name="systemInformation"></param>
    /// <returns>SystemInformationLogWriter with appended data</returns>
    public SystemInformationLogWriter AddDataFrom(SystemInformation systemInformation)
    {
        _specsList["Operating system"] = systemInformation.OperatingSystemName;
        _specsList["Device"] = systemInformation.DeviceName;
        _specsList["Processor"] = systemInformation.ProcessorName;
        _specsList["Number of Cores"] = systemInformation.NumberOfCores.ToString();
        _specsList["Number of Logical Processors"] = systemInformation.NumberOfLogicalProcessors.ToString();
        // Two decimals, for example 512000 MB gives "512000.00 MB".
        _specsList["Disk Size"] = $"{systemInformation.DiskSizeMb:F2} MB  (free: {systemInformation.FreeDiskSpaceMb:F2} MB)";
        _specsList["RAM Size"] = $"{systemInformation.RamTotalMemoryMb:F2} MB (free: {systemInformation.RamFreeMemoryMb:F2} MB)";
        _specsList["Screen Size"] = $"{systemInformation.ScreenWidthPx} X {systemInformation.ScreenHeightPx} px";
        _specsList["Active IP address"] = systemInformation.LocalIpAddress;
        _specsList["System language"] = systemInformation.Language;
        _specsList["Region"] = systemInformation.RegionName;
        _specsList["Short Date Format"] = systemInformation.ShortDateFormat;
        _specsList["Short Time Format"] = systemInformation.ShortTimeFormat;
        _specsList["Long Date Format"] = systemInformation.LongDateFormat;
        _specsList["Long Time Format"] = systemInformation.LongTimeFormat;
        
        return this;
    }

    /// <summary>
    /// Adds data from Environment to list of System info
    /// </summary>
    /// <param name="environment"></param>
    /// <returns>SystemInformationLogWriter with appended data</returns>
    public SystemInformationLogWriter AddDataFrom(LiveStatsEnvironmentBase environment)
    {
        if (environment != null)
        {
            _specsList["Application Environment"] = environment.Details.Type.ToString();
        }
        
        return this;
    }

    /// <summary>
    /// When do your own data appendings
    /// </summary>
    /// <param name="name">Name to be added on the list</param>
    /// <param name="value">Value to be added on the list by name</param>
    /// <returns>SystemInformationLogWriter with appended data</returns>
    public SystemInformationLogWriter AddData(string name, string value)
    {
        _specsList[name] = value;

        return this;
    }
    
    /// <summary>
    /// Writes to log all systems information
    /// </summary>
    public void Write(ILogger logger)
    {
        // Max throws on an empty dictionary, so at least one entry must be added before Write.
        var maxKeyLength = _specsList.Keys.Max(key => key.Length);
        var builder = new StringBuilder()
            .AppendLine()
            .AppendLine("System Specifications:");

        foreach (var key in _specsList.Keys)
        {
            // Pads every key with dots to one column; with a longest key of 10 characters, a
            // 6-character key gets 5 dots and the longest gets 1.
            builder.Append(key)
                .Append('.', maxKeyLength - key.Length + 1)
                .Append(": ")
                .AppendLine(_specsList[key]);
        }

        logger.Notice(builder.ToString());
    }
}
