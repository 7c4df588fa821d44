/*
 * Describes the running application and its host for serialization: application identity and
 * environment, operating system, device, processor, memory and disk sizes, local IP, screen size,
 * and the culture's language, region and date and time formats. The DataMember Name strings, not
 * the property names, are the serialized keys. No member sets IsRequired, so a payload lacking a
 * key still deserializes, leaving strings null and numbers at 0.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Altavel.DataContracts.MachineSpecs
{
    [DataContract]
    public class MachineSpecs
    {
        [DataMember(Name = "applicationName")]
        public string ApplicationName { get; set; }

        [DataMember(Name = "applicationVersion")]
        public string ApplicationVersion { get; set; }

        [DataMember(Name = "applicationLanguage")]
        public string ApplicationLanguage { get; set; }

        /// <summary>
        /// The key is spelled exactly as written, with a doubled n, and payloads must use that
        /// exact string to fill this property.
        /// </summary>
        [DataMember(Name = "applicationnEnvironment")]
        public EnvironmentType ApplicationEnvironment { get; set; }
        
        [DataMember(Name = "operatingSystemName")]
        public string OperatingSystemName { get; set; }

        [DataMember(Name = "deviceName")]
        public string DeviceName { get; set; }

        [DataMember(Name = "processorName")]
        public string ProcessorName { get; set; }

        /// <summary>
        /// Memory and disk sizes are doubles in megabytes, so fractional values are kept.
        /// </summary>
        [DataMember(Name = "ramTotalMemoryMb")]
        public double RamTotalMemoryMb { get; set; }

        [DataMember(Name = "ramFreeMemoryMb")]
        public double RamFreeMemoryMb { get; set; }

        [DataMember(Name = "diskSizeMb")]
        public double DiskSizeMb { get; set; }
        
        [DataMember(Name = "freeDiskSpaceMb")]
        public double FreeDiskSpaceMb { get; set; }

        [DataMember(Name = "localIpAddress")]
        public string LocalIpAddress { get; set; }

        [DataMember(Name = "screenWidthPx")]
        public int ScreenWidthPx { get; set; }

        [DataMember(Name = "screenHeightPx")]
        public int ScreenHeightPx { get; set; }
        
        [DataMember(Name = "language")]
        public string Language { get; set; }

        [DataMember(Name = "regionName")]
        public string RegionName { get; set; }

        [DataMember(Name = "shortDateFormat")]
        public string ShortDateFormat { get; set; }

        [DataMember(Name = "shortTimeFormat")]
        public string ShortTimeFormat { get; set; }

        [DataMember(Name = "longDateFormat")]
        public string LongDateFormat { get; set; }

        [DataMember(Name = "longTimeFormat")]
        public string LongTimeFormat { get; set; }
    }
}
