/*
 * Run is true only when RunTest is set and FixtureId is non-null.
 */
#nullable enable

namespace QuadeTra.LiveStats.PreMatchTests;

public sealed record DataPlatformTestSettings(bool RunTest = false, string? FixtureId = null)
{

    public bool Run() => RunTest && FixtureId !=null;

}
