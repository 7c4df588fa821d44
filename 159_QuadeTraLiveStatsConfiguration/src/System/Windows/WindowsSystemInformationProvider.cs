using QuadeTra.Logging;
using static QuadeTra.LiveStats.Configuration.System.Windows.WmiReader;

namespace QuadeTra.LiveStats.Configuration.System.Windows;

/// <summary>
/// Implements the three platform hooks with WMI queries. Win32_OperatingSystem supplies device, OS
/// and memory data, and Win32_Processor supplies CPU data. Each hook catches and logs its own
/// failures, so the base class's sequence always reaches the next step.
/// </summary>
public class WindowsSystemInformationProvider : SystemInformationProvider
{
    private static readonly ILogger _logger = LoggerManager.GetLogger<WindowsSystemInformationProvider>();

    protected override void PopulateOperatingSystemInformation(SystemInformation systemInformation)
    {
        try
        {
            // First throws when the query returns no rows. The catch then leaves every operating
            // system field unset.
            var computerSystemInformation = new WmiReader("Win32_OperatingSystem").Get().First();
            systemInformation.DeviceName = Coalesce(computerSystemInformation.Get("CSName"), UnknownValue);
            systemInformation.OperatingSystemName = Coalesce(computerSystemInformation.Get("Caption"), UnknownValue);
            // Runs a second query of its own. It yields null, not UNKNOWN, when there is no row or
            // the property is missing, and UNKNOWN only on an exception.
            systemInformation.OperatingSystemVersion = GetOperatingSystemVersion();
            // A missing property converts as 0, so the memory size would read 0 MB.
            systemInformation.RamTotalMemoryMb =
                KiloBytesToMegaBytes(computerSystemInformation.Get<ulong>("TotalVisibleMemorySize"));
            systemInformation.RamFreeMemoryMb =
                KiloBytesToMegaBytes(computerSystemInformation.Get<ulong>("FreePhysicalMemory"));
        }
        catch (Exception ex)
        {
            _logger.Warn(ex, "Error retrieving system information. Some information might be missing.");
        }
    }

    protected override void PopulateScreenInformation(SystemInformation systemInformation)
    {
        try
        {
            // Height is assigned first, so if the native call fails, both values stay 0.
            systemInformation.ScreenHeightPx = ScreenSizeProvider.PrimaryScreenHeight;
            systemInformation.ScreenWidthPx = ScreenSizeProvider.PrimaryScreenWidth;
        }
        catch (Exception ex)
        {
            _logger.Warn(ex, "Error retrieving primary screen resolution.");
        }
    }

    protected override void PopulateProcessorInformation(SystemInformation systemInformation)
    {
        try
        {
            var processorAvailabilityFilter = GetProcessorAvailabilityFilter();
            // Aggregates all matching processor rows. For example, two rows of 8 cores and 16
            // logical processors give 16 and 32. The clock speed keeps the highest value and the
            // name comes from the first row that has one.
            foreach (var processorInformation in new WmiReader("Win32_Processor").Where(processorAvailabilityFilter).Get())
            {
                if (string.IsNullOrEmpty(systemInformation.ProcessorName))
                {
                    systemInformation.ProcessorName = processorInformation.Get("Name");
                }

                var maxClockSpeedMhz = processorInformation.Get<int>("MaxClockSpeed");
                if (maxClockSpeedMhz > systemInformation.MaxClockSpeedMhz)
                {
                    systemInformation.MaxClockSpeedMhz = maxClockSpeedMhz;
                }

                // The += accumulation relies on the counters starting at 0, which holds because
                // the base class populates a fresh object once.
                systemInformation.NumberOfCores += processorInformation.Get<int>("NumberOfCores");
                systemInformation.NumberOfLogicalProcessors += processorInformation.Get<int>("NumberOfLogicalProcessors");
            }

            // Also covers the case where no processor row passed the filter.
            if (string.IsNullOrEmpty(systemInformation.ProcessorName))
            {
                systemInformation.ProcessorName = UnknownValue;
            }
        }
        catch (Exception ex)
        {
            _logger.Warn(ex, "Couldn't retrieve CPU information.");
        }
    }

    /// <summary>
    /// Builds a WQL condition keeping rows whose Availability is 0 to 4 or 13 to 17.
    /// </summary>
    private static string GetProcessorAvailabilityFilter()
    {
        const string availabilityField = "Availability";
        return $"({availabilityField} <= 4)  OR ({availabilityField} >= 13 AND {availabilityField} <= 17)";
    }

    private static string GetOperatingSystemVersion()
    {
        try
        {
            var wmi = new WmiReader("Win32_OperatingSystem");
            return wmi.Get().FirstOrDefault()?.Get("Version");
        }
        catch (Exception ex)
        {
            _logger.Warn(ex, "Couldn't retrieve operating system version.");
            return UnknownValue;
        }
    }

    /// <summary>
    /// A null or empty value is replaced by the fallback.
    /// </summary>
    private static string Coalesce(string value, string fallbackValue)
    {
        return string.IsNullOrEmpty(value) ? fallbackValue : value;
    }
}
