/*
 * Gathers a snapshot of the application and the host machine into MachineSpecs. It covers the app
 * name, version, language and environment, the operating system and processor read through WMI,
 * memory, and the size of the drive the app runs from. It also records a local IPv4 address, the
 * installed culture's date and time patterns, and the primary screen size. Each helper covers one
 * value and falls back to zero, null or an empty string when nothing is found.
 */
using System;
using System.Diagnostics.Eventing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows;
using System.Windows.Markup;
using System.Windows.Threading;
using CefSharp.Wpf;
using QuadeTra.LiveStats.Basketball.Altavel.Configuration;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.MachineSpecs;
using Microsoft.VisualBasic.Devices;
using System.Management;
using QuadeTra.LiveStats.Configuration;
using static QuadeTra.LiveStats.DataContracts.Extensions;

namespace QuadeTra.LiveStats.Basketball.Altavel.WinDesktopApp
{
    public class MachineSpecsProvider : IMachineSpecsProvider
    {
        private readonly IGlobalConfigurationManager globalConfigManager;
        private readonly LiveStatsEnvironment environment;

        public MachineSpecsProvider( IGlobalConfigurationManager globalConfigManager, LiveStatsEnvironment environment)
        {
            this.globalConfigManager = globalConfigManager;
            this.environment = environment;
        }

        public MachineSpecs GetMachineSpecs()
        {
            var computer = new Computer();

            // Takes the root of the running assembly's path, for example "C:\".
            string rootDirName = Path.GetPathRoot(Assembly.GetExecutingAssembly().Location);
            // The drive must be fixed and must match that root without regard to case. An app run
            // from a network or removable drive finds none, and both disk sizes below become 0.
            var drive = computer.FileSystem.Drives.FirstOrDefault(d => d.DriveType == DriveType.Fixed && 
                                                    string.Compare(d.RootDirectory.Name, rootDirName, StringComparison.InvariantCultureIgnoreCase) == 0);

            // The formats come from the culture installed with the operating system, while
            // RegionName below uses the current region, so the two can differ.
            var cultureInfo = computer.Info.InstalledUICulture;

            var specs = new MachineSpecs
            {
                ApplicationName = ApplicationMetadata.ApplicationDisplayName,
                ApplicationVersion = Assembly.GetExecutingAssembly().GetName().Version.ToString(),
                ApplicationLanguage = GetAppLanguage(),
                ApplicationEnvironment = (EnvironmentType)environment.Details.Type,
                DeviceName = computer.Name,
                OperatingSystemName = GetOperatingSystemName(),
                RamTotalMemoryMb = BytesToMegaBytes(computer.Info.TotalPhysicalMemory),
                RamFreeMemoryMb = BytesToMegaBytes(computer.Info.AvailablePhysicalMemory),
                ProcessorName = GetProcessorName(),
                DiskSizeMb = BytesToMegaBytes((ulong)(drive?.TotalSize ?? 0)),
                FreeDiskSpaceMb = BytesToMegaBytes((ulong)(drive?.AvailableFreeSpace ?? 0)),
                LocalIpAddress = GetLocalIPAddress(),
                Language = cultureInfo.Name,
                RegionName = $"{RegionInfo.CurrentRegion.DisplayName} ({RegionInfo.CurrentRegion.EnglishName})",
                ShortDateFormat = cultureInfo.DateTimeFormat.ShortDatePattern,
                ShortTimeFormat = cultureInfo.DateTimeFormat.ShortTimePattern,
                LongDateFormat = cultureInfo.DateTimeFormat.LongDatePattern,
                LongTimeFormat = cultureInfo.DateTimeFormat.LongTimePattern,
                ScreenWidthPx = computer.Screen.Bounds.Width,
                ScreenHeightPx = computer.Screen.Bounds.Height,
            };

            return specs;
        }

        public string GetAppLanguage()
        {
            // With no configuration manager, or an empty configured language, the current thread's
            // UI culture name is used instead.
            var language = globalConfigManager?.Configuration.UiLanguage.ToDotNetCultureName();

            if (string.IsNullOrEmpty(language))
            {
                language = Thread.CurrentThread.CurrentUICulture.Name;
            }

            return language;
        }

        private string GetLocalIPAddress()
        {
            // Returns the address of the first adapter that is up and has a gateway, so loopback
            // and adapters without a route out are skipped.
            foreach (NetworkInterface adapter in NetworkInterface.GetAllNetworkInterfaces()
                                                                 .Where(i => i.OperationalStatus == OperationalStatus.Up))
            {
                var  properties = adapter.GetIPProperties();

                if (properties.GatewayAddresses.Count == 0)
                {
                    continue;
                }

                var ipAddressInfo = properties.
                    UnicastAddresses.FirstOrDefault(i => i.Address.AddressFamily == AddressFamily.InterNetwork && i.IPv4Mask.ToString() != "0.0.0.0");

                if (ipAddressInfo != null)
                {
                    return ipAddressInfo.Address.ToString();
                }
            }

            return string.Empty;
        }

        private string GetOperatingSystemName()
        {
            var mos = new ManagementObjectSearcher(@"root\CIMV2", "SELECT * FROM Win32_OperatingSystem");
            // Reads the Caption of the first operating system record, or null when the query
            // returns none.
            var names = mos.Get().Cast<ManagementBaseObject>().Select(mo => mo["Caption"].ToString());
            return names.FirstOrDefault();
        }

        private string GetProcessorName()
        {
            var searcher = new ManagementObjectSearcher(@"root\CIMV2", "SELECT * FROM Win32_Processor");
            // Returns the name of the first processor record only, so a machine with several
            // processors reports just one.
            foreach (ManagementBaseObject obj in searcher.Get())
            {
                return obj["Name"].ToString();
            }

            return null;
        }

        private double BytesToMegaBytes(ulong bytes)
        {
            // For example, 1073741824 bytes divided by 1024 twice gives 1024.0.
            return bytes / 1024.0 / 1024.0;
        }
    }
}
