/*
 * Holds a snapshot of the host machine and the app's settings as a data contract whose members are
 * written under camelCase names. SetSystemInformation copies the system values, turning the four
 * megabyte counts into text with two decimals and joining screen width and height into one string.
 * SetGlobalConfiguration fills only ApplicationLanguage. It falls back to the current thread's UI
 * culture name when the configured language maps to a blank code. The two setters fill separate
 * members, so they may run in either order, and a member stays null until its setter runs.
 */
using System.Runtime.Serialization;
using System.Threading;
using QuadeTra.LiveStats.Configuration;
using QuadeTra.LiveStats.Configuration.System;
using QuadeTra.LiveStats.DataContracts;

namespace QuadeTra.LiveStats.Basketball.Altavel.Hubs.ApplicationSupport
{
    /// <summary>
    /// Each member carries its own camelCase wire name, and IsRequired marks every one as mandatory
    /// when a payload is read back.
    /// </summary>
    [DataContract]
    public class MachineSpecsViewModel
    {
        [DataMember(Name = "applicationLanguage", IsRequired = true)]
        public string ApplicationLanguage { get; set; }

        [DataMember(Name = "operatingSystemName", IsRequired = true)]
        public string OperatingSystemName { get; set; }

        [DataMember(Name = "deviceName", IsRequired = true)]
        public string DeviceName { get; set; }

        [DataMember(Name = "processorName", IsRequired = true)]
        public string ProcessorName { get; set; }

        [DataMember(Name = "ramTotalMemory", IsRequired = true)]
        public string RamTotalMemory { get; set; }

        [DataMember(Name = "ramFreeMemory", IsRequired = true)]
        public string RamFreeMemory { get; set; }

        [DataMember(Name = "diskSize", IsRequired = true)]
        public string DiskSize { get; set; }

        [DataMember(Name = "freeDiskSpace", IsRequired = true)]
        public string FreeDiskSpace { get; set; }

        [DataMember(Name = "localIpAddress", IsRequired = true)]
        public string LocalIpAddress { get; set; }

        [DataMember(Name = "screenDescription", IsRequired = true)]
        public string ScreenDescription { get; set; }

        [DataMember(Name = "language", IsRequired = true)]
        public string Language { get; set; }

        [DataMember(Name = "regionName", IsRequired = true)]
        public string RegionName { get; set; }

        [DataMember(Name = "shortDateFormat", IsRequired = true)]
        public string ShortDateFormat { get; set; }

        [DataMember(Name = "shortTimeFormat", IsRequired = true)]
        public string ShortTimeFormat { get; set; }

        [DataMember(Name = "longDateFormat", IsRequired = true)]
        public string LongDateFormat { get; set; }

        [DataMember(Name = "longTimeFormat", IsRequired = true)]
        public string LongTimeFormat { get; set; }

        /// <summary>
        /// Values pass through unchanged except memory, disk and screen, which are reshaped into
        /// display text.
        /// </summary>
        internal void SetSystemInformation(SystemInformation systemInformation)
        {
            OperatingSystemName = systemInformation.OperatingSystemName;
            ProcessorName = systemInformation.ProcessorName;
            DeviceName = systemInformation.DeviceName;
            // Each megabyte count goes through FormatMemorySize, so 8192 becomes "8,192.00 MB"
            // under an en-US culture.
            RamTotalMemory = FormatMemorySize(systemInformation.RamTotalMemoryMb);
            RamFreeMemory = FormatMemorySize(systemInformation.RamFreeMemoryMb);
            DiskSize = FormatMemorySize(systemInformation.DiskSizeMb);
            FreeDiskSpace = FormatMemorySize(systemInformation.FreeDiskSpaceMb);
            LocalIpAddress = systemInformation.LocalIpAddress;
            // Width comes first, then height, with no digit grouping, so 1920 and 1080 give "1920
            // x 1080".
            ScreenDescription = $"{systemInformation.ScreenWidthPx} x {systemInformation.ScreenHeightPx}";
            Language = systemInformation.Language;
            RegionName = systemInformation.RegionName;
            ShortDateFormat = systemInformation.ShortDateFormat;
            ShortTimeFormat = systemInformation.ShortTimeFormat;
            LongDateFormat = systemInformation.LongDateFormat;
            LongTimeFormat = systemInformation.LongTimeFormat;
        }

        internal void SetGlobalConfiguration(GlobalConfiguration globalConfiguration)
        {
            string uiLanguageCode = globalConfiguration.UiLanguage.ToDotNetCultureName();
            // A null or blank mapped code falls back to the calling thread's UI culture name, so
            // ApplicationLanguage still gets a value when the configuration names no usable
            // language.
            if (string.IsNullOrWhiteSpace(uiLanguageCode))
            {
                uiLanguageCode = Thread.CurrentThread.CurrentUICulture.Name;
            }

            ApplicationLanguage = uiLanguageCode;
        }

        private static string FormatMemorySize(double sizeInMb)
        {
            // N2 uses the current culture's group and decimal separators and keeps two decimals,
            // and the unit stays MB at every size, with no step up to GB.
            return $"{sizeInMb:N2} MB";
        }
    }
}
