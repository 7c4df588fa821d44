/*
 * Carries a snapshot of the machine's operating system, hardware, network, screen and locale
 * settings as plain settable properties. It is filled by an ISystemInformationProvider and
 * formatted by SystemInformationLogWriter. Memory and disk figures are in megabytes, clock speed
 * is in megahertz and screen size is in pixels.
 */
namespace QuadeTra.LiveStats.Configuration
{
	public class SystemInformation
	{
		public string OperatingSystemName { get; set; }
		public string OperatingSystemVersion { get; set; }
		public string DeviceName { get; set; }
		public string ProcessorName { get; set; }
		public int NumberOfCores { get; set; }
		public int NumberOfLogicalProcessors { get; set; }
		public int MaxClockSpeedMhz { get; set; }
		public double RamTotalMemoryMb { get; set; }
		public double RamFreeMemoryMb { get; set; }
		public double DiskSizeMb { get; set; }
		public double FreeDiskSpaceMb { get; set; }
		public string LocalIpAddress { get; set; }
		public int ScreenWidthPx { get; set; }
		public int ScreenHeightPx { get; set; }
		public string Language { get; set; }
		public string RegionName { get; set; }
		public string ShortDateFormat { get; set; }
		public string ShortTimeFormat { get; set; }
		public string LongDateFormat { get; set; }
		public string LongTimeFormat { get; set; }
		public string Timezone { get; set; }
	}
}
