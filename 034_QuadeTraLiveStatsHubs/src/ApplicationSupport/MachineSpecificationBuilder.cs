/*
 * Collects system details and an application culture into one private MachineSpecification, then
 * hands out copies of it. SetSystemInformation and SetGlobalConfiguration each return the builder,
 * so they can be chained in either order, and each overwrites only the fields it owns.
 * GetMachineSpecification can be called at any point and returns a fresh object, so later setter
 * calls never change a specification already handed out. Before any setter runs, the strings are
 * null and compliance holds default levels.
 */
using QuadeTra.LiveStats.Configuration;
using QuadeTra.LiveStats.Configuration.System;
using QuadeTra.LiveStats.DataContracts;
using System.Threading;

namespace QuadeTra.LiveStats.Hubs.ApplicationSupport;

public class MachineSpecificationBuilder
{
    /// <summary>
    /// May be null; SetSystemInformation then falls back to an empty compliance object.
    /// </summary>
    private readonly ISystemComplianceEvaluator _systemComplianceEvaluator;
    private readonly MachineSpecification _machineSpecification;

    public MachineSpecificationBuilder(ISystemComplianceEvaluator systemComplianceEvaluator)
    {
        _systemComplianceEvaluator = systemComplianceEvaluator;

        // Compliance starts as a non-null object so GetMachineSpecification can read its members
        // even before SetSystemInformation has run.
        _machineSpecification = new MachineSpecification()
        {
            Compliance = new SystemCompliance(),
        };
    }

    public MachineSpecification GetMachineSpecification()
    {
        // Every field, including each compliance level, is copied into new objects, so callers
        // cannot change the builder's internal state through the specification they receive.
        return new MachineSpecification
        {
            OperatingSystemName = _machineSpecification.OperatingSystemName,
            ProcessorName = _machineSpecification.ProcessorName,
            DeviceName = _machineSpecification.DeviceName,
            RamTotalMemory = _machineSpecification.RamTotalMemory,
            RamFreeMemory = _machineSpecification.RamFreeMemory,
            DiskSize = _machineSpecification.DiskSize,
            FreeDiskSpace = _machineSpecification.FreeDiskSpace,
            LocalIpAddress = _machineSpecification.LocalIpAddress,
            ScreenDescription = _machineSpecification.ScreenDescription,
            Language = _machineSpecification.Language,
            RegionName = _machineSpecification.RegionName,
            ShortDateFormat = _machineSpecification.ShortDateFormat,
            ShortTimeFormat = _machineSpecification.ShortTimeFormat,
            LongDateFormat = _machineSpecification.LongDateFormat,
            LongTimeFormat = _machineSpecification.LongTimeFormat,
            ApplicationLanguage = _machineSpecification.ApplicationLanguage,
            Compliance = new SystemCompliance()
            {
                Processor = _machineSpecification.Compliance.Processor,
                FreeDiskSpace = _machineSpecification.Compliance.FreeDiskSpace,
                TotalMemory = _machineSpecification.Compliance.TotalMemory,
                FreeMemory = _machineSpecification.Compliance.FreeMemory,
                ScreenResolution = _machineSpecification.Compliance.ScreenResolution,
            },
        };
    }

    public MachineSpecificationBuilder SetSystemInformation(SystemInformation systemInformation)
    {
        _machineSpecification.OperatingSystemName = systemInformation.OperatingSystemName;
        _machineSpecification.ProcessorName = systemInformation.ProcessorName;
        _machineSpecification.DeviceName = systemInformation.DeviceName;
        // Memory and disk sizes arrive as megabyte numbers and are stored as formatted text
        // through the overridable FormatMemorySize.
        _machineSpecification.RamTotalMemory = FormatMemorySize(systemInformation.RamTotalMemoryMb);
        _machineSpecification.RamFreeMemory = FormatMemorySize(systemInformation.RamFreeMemoryMb);
        _machineSpecification.DiskSize = FormatMemorySize(systemInformation.DiskSizeMb);
        _machineSpecification.FreeDiskSpace = FormatMemorySize(systemInformation.FreeDiskSpaceMb);
        _machineSpecification.LocalIpAddress = systemInformation.LocalIpAddress;
        _machineSpecification.ScreenDescription = $"{systemInformation.ScreenWidthPx} x {systemInformation.ScreenHeightPx}";
        _machineSpecification.Language = systemInformation.Language;
        _machineSpecification.RegionName = systemInformation.RegionName;
        _machineSpecification.ShortDateFormat = systemInformation.ShortDateFormat;
        _machineSpecification.ShortTimeFormat = systemInformation.ShortTimeFormat;
        _machineSpecification.LongDateFormat = systemInformation.LongDateFormat;
        _machineSpecification.LongTimeFormat = systemInformation.LongTimeFormat;

        // The compliance verdict is recomputed from the same input on every call. With no
        // evaluator, the levels are reset to their enum defaults.
        _machineSpecification.Compliance = _systemComplianceEvaluator?.EvaluateSystemCompliance(systemInformation) ?? new SystemCompliance();

        return this;
    }

    public MachineSpecificationBuilder SetGlobalConfiguration(GlobalConfiguration globalConfiguration)
    {
        var cultureName = globalConfiguration.UiLanguage.ToDotNetCultureName();

        // If the configured UI language yields an empty or blank culture name, the current
        // thread's UI culture name is used instead.
        if (string.IsNullOrWhiteSpace(cultureName))
        {
            cultureName = Thread.CurrentThread.CurrentUICulture.Name;
        }

        _machineSpecification.ApplicationLanguage = cultureName;

        return this;
    }

    protected virtual string FormatMemorySize(double sizeInMb)
    {
        // N2 gives two decimals and uses the current culture's separators, so 8192 becomes
        // "8,192.00 MB" under en-US and 0.5 becomes "0.50 MB".
        return $"{sizeInMb:N2} MB";
    }
}
