/*
 * Collects named system details from several sources through chainable Add methods and writes them
 * to a log as one aligned block. Entries sit in a sorted dictionary, so the output is in key order
 * rather than the order they were added. Adding an existing name overwrites the earlier value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using QuadeTra.Logging;

namespace QuadeTra.LiveStats.Configuration
{
	public class SystemInformationLogWriter
	{
		private readonly SortedDictionary<string, string> specsList;

		public SystemInformationLogWriter()
		{
			this.specsList = new SortedDictionary<string, string>();
		}

		/// <summary>
		/// Resolves this host's name through DNS and keeps only the IPv4 addresses, joined with
		/// semicolons. DNS failures propagate to the caller.
		/// </summary>
		public SystemInformationLogWriter AddIpAddress()
		{
			// All ip addresses
			var ipAddresses = Dns.GetHostEntry(Dns.GetHostName()).AddressList
				.Where(address => address.AddressFamily == AddressFamily.InterNetwork)
				.Select(address => address.ToString())
				.ToArray();
			this.specsList["All IP Addresses"] = string.Join(";", ipAddresses);
			
			return this;
		}

		public SystemInformationLogWriter AddDataFrom(IGlobalConfigurationManager globalConfigurationManager)
		{
			// A null manager or a null configuration adds nothing.
			var config = globalConfigurationManager?.Configuration;
			if (config != null)
				this.specsList["Application Language"] = config.UiLanguage.ToString();

			return this;
		}

		public SystemInformationLogWriter AddDataFrom(ISystemInformationProvider systemInformationProvider)
		{
			// A null provider or a null result adds nothing. Otherwise each field is copied under
			// a readable label, with sizes formatted to two decimals.
			var systemInfo = systemInformationProvider?.GetSystemInformation();

			if (systemInfo != null)
			{
				this.specsList["Operating system"] = systemInfo.OperatingSystemName;
				this.specsList["Device"] = systemInfo.DeviceName;
				this.specsList["Processor"] = systemInfo.ProcessorName;
				this.specsList["Number of Cores"] = systemInfo.NumberOfCores.ToString();
				this.specsList["Number of Logical Processors"] = systemInfo.NumberOfLogicalProcessors.ToString();
				this.specsList["Disk Size"] = $"{systemInfo.DiskSizeMb:F2} MB  (free: {systemInfo.FreeDiskSpaceMb:F2} MB)";
				this.specsList["RAM Size"] = $"{systemInfo.RamTotalMemoryMb:F2} MB (free: {systemInfo.RamFreeMemoryMb:F2} MB)";
				this.specsList["Screen Size"] = $"{systemInfo.ScreenWidthPx} X {systemInfo.ScreenHeightPx} px";
				this.specsList["Active IP address"] = systemInfo.LocalIpAddress;
				this.specsList["System language"] = systemInfo.Language;
				this.specsList["Region"] = systemInfo.RegionName;
				this.specsList["Short Date Format"] = systemInfo.ShortDateFormat;
				this.specsList["Short Time Format"] = systemInfo.ShortTimeFormat;
				this.specsList["Long Date Format"] = systemInfo.LongDateFormat;
				this.specsList["Long Time Format"] = systemInfo.LongTimeFormat;
			}

			return this;
		}

		public SystemInformationLogWriter AddDataFrom(LiveStatsEnvironmentBase environment)
		{
			if (environment != null)
				this.specsList["Application Environment"] = environment.Details.Type.ToString();
			return this;
		}

		public SystemInformationLogWriter AddData(string name, string value)
		{
			this.specsList[name] = value;
			return this;
		}

		public void Write(ILogger logger)
		{
			// Max throws InvalidOperationException on an empty dictionary, so at least one entry
			// must be added before Write.
			var maxLen = this.specsList.Keys.Max(key => key.Length);

			var sb = new StringBuilder()
				.AppendLine()
				.AppendLine("System Specifications:");
			foreach (var key in this.specsList.Keys)
			{
				// Pads each key with dots up to the longest key's length plus one, so the colons
				// line up. With Device (6 letters) and Processor (9 letters), Device gets four
				// dots and Processor gets one.
				sb.Append(key).Append('.', maxLen - key.Length + 1)
					.Append(": ").AppendLine(this.specsList[key]);
			}
			logger.Notice(sb.ToString());
		}
	}
}
