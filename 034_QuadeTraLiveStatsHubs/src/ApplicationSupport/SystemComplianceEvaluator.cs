/*
 * Grades a SystemInformation snapshot against thresholds fixed at construction, producing one
 * ComplianceLevel per resource. Each check is independent: it first tests against the minimum with
 * a strict less-than, then against the recommended value. Disk space and screen resolution only
 * separate BelowMinimal from Compliant, while the processor and both memory checks add
 * BelowRecommended in between. The evaluator keeps no state beyond its readonly thresholds.
 */
using QuadeTra.LiveStats.Configuration.System;

namespace QuadeTra.LiveStats.Hubs.ApplicationSupport;

public class SystemComplianceEvaluator : ISystemComplianceEvaluator
{
    private readonly int _minimumTotalMemoryMb;
    private readonly int _recommendedTotalMemoryMb;
    private readonly int _minimumFreeMemoryMb;
    private readonly int _recommendedFreeMemoryMb;
    private readonly int _minimumFreeDiskSpaceMb;
    private readonly int _minimumNumberOfCores;
    private readonly int _recommendedNumberOfLogicalProcessors;

    public SystemComplianceEvaluator(int minimumTotalMemoryMb, int recommendedTotalMemoryMb, int minimumFreeMemoryMb, int recommendedFreeMemoryMb, int minimumFreeDiskSpaceMb, int minimumNumberOfCores, int recommendedNumberOfLogicalProcessors)
    {
        _minimumTotalMemoryMb = minimumTotalMemoryMb;
        _recommendedTotalMemoryMb = recommendedTotalMemoryMb;
        _minimumFreeMemoryMb = minimumFreeMemoryMb;
        _recommendedFreeMemoryMb = recommendedFreeMemoryMb;
        _minimumFreeDiskSpaceMb = minimumFreeDiskSpaceMb;
        _minimumNumberOfCores = minimumNumberOfCores;
        _recommendedNumberOfLogicalProcessors = recommendedNumberOfLogicalProcessors;
    }

    public SystemCompliance EvaluateSystemCompliance(SystemInformation sysInfo)
    {
        return new SystemCompliance()
        {
            FreeDiskSpace = EvaluateDiskSpace(sysInfo.FreeDiskSpaceMb),
            TotalMemory = EvaluateTotalMemory(sysInfo.RamTotalMemoryMb),
            FreeMemory = EvaluateFreeMemory(sysInfo.RamFreeMemoryMb),
            ScreenResolution = EvaluateScreenResolution(sysInfo.ScreenWidthPx, sysInfo.ScreenHeightPx),
            Processor = EvaluateProcessor(sysInfo.NumberOfCores, sysInfo.NumberOfLogicalProcessors),
        };
    }

    private ComplianceLevel EvaluateProcessor(int numberOfCores, int numberOfLogicalProcessors)
    {
        // Physical cores decide the minimum and logical processors decide the recommendation. With
        // a minimum of 2 cores and a recommendation of 4 logical processors, 2 cores with 4
        // logical processors give Compliant, while 2 cores with 2 logical processors give
        // BelowRecommended.
        if (numberOfCores < _minimumNumberOfCores)
        {
            return ComplianceLevel.BelowMinimal;
        }

        if (numberOfLogicalProcessors >= _recommendedNumberOfLogicalProcessors)
        {
            return ComplianceLevel.Compliant;
        }

        return ComplianceLevel.BelowRecommended;
    }

    private ComplianceLevel EvaluateDiskSpace(double freeDiskSpaceMb)
    {
        // A value exactly equal to the minimum counts as Compliant.
        return freeDiskSpaceMb < _minimumFreeDiskSpaceMb
            ? ComplianceLevel.BelowMinimal
            : ComplianceLevel.Compliant;
    }

    private ComplianceLevel EvaluateTotalMemory(double totalMemoryMb)
    {
        // Sizes are doubles compared against int thresholds. With a minimum of 4096 and a
        // recommendation of 8192, both 4096 and 6000 give BelowRecommended, and 8192 gives
        // Compliant.
        if (totalMemoryMb < _minimumTotalMemoryMb)
        {
            return ComplianceLevel.BelowMinimal;
        }

        return totalMemoryMb < _recommendedTotalMemoryMb
            ? ComplianceLevel.BelowRecommended
            : ComplianceLevel.Compliant;
    }

    private ComplianceLevel EvaluateFreeMemory(double freeMemoryMb)
    {
        if (freeMemoryMb < _minimumFreeMemoryMb)
        {
            return ComplianceLevel.BelowMinimal;
        }

        return freeMemoryMb < _recommendedFreeMemoryMb
            ? ComplianceLevel.BelowRecommended
            : ComplianceLevel.Compliant;
    }

    private ComplianceLevel EvaluateScreenResolution(int screenWidthPx, int screenHeightPx)
    {
        // The resolution floor is fixed here rather than passed in, and both dimensions must reach
        // it. 1920 x 1080 is Compliant, while 1280 x 1024 falls short on width and is
        // BelowMinimal.
        const int definedMinimumWidthPx = 1366;
        const int definedMinimumHeightPx = 768;
        return screenWidthPx >= definedMinimumWidthPx && screenHeightPx >= definedMinimumHeightPx
            ? ComplianceLevel.Compliant
            : ComplianceLevel.BelowMinimal;
    }
}
