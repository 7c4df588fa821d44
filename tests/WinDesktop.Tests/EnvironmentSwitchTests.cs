/*
 * Checks that command-line arguments parse into CommandLineOptions and their Startup. Relaunch
 * arguments produced by EnvironmentSwitcher must parse back to the same environment with
 * ChangingEnvironment set.
 */
using QuadeTra.LiveStats.Basketball.WinDesktop;
using QuadeTra.LiveStats.Basketball.WinDesktop.Infrastructure;
using QuadeTra.LiveStats.Configuration.Environments;
using Xunit;

namespace WinDesktop.Tests;

public class EnvironmentSwitchTests
{
    /// <summary>
    /// Splitting with RemoveEmptyEntries turns "" into an empty array, so the plain case passes no
    /// arguments.
    /// </summary>
    private static CommandLineOptions Parse(string arguments) =>
        CommandLineOptions.FromCommandLineArguments(arguments.Split(' ', StringSplitOptions.RemoveEmptyEntries));

    [Fact]
    public void The_relaunched_copy_starts_in_the_requested_environment_past_the_single_instance_check()
    {
        // Each supported environment must round-trip from relaunch arguments through parsing.
        foreach (var environment in new[] { EnvironmentType.Production, EnvironmentType.Uat, EnvironmentType.Test })
        {
            var options = Parse(EnvironmentSwitcher.GetRelaunchArguments(environment));

            Assert.True(options.ChangingEnvironment);
            Assert.Equal(environment, options.GetStartup().EnvironmentType);
        }

        // An enum value outside the defined members is rejected.
        Assert.Throws<ArgumentOutOfRangeException>(() => EnvironmentSwitcher.GetRelaunchArguments((EnvironmentType)99));
    }

    [Fact]
    public void Start_options_come_from_the_command_line()
    {
        // With all three environment flags, Test wins; with -p and -u, Uat wins.
        var startup = Parse("--prod --uat --test --supportmode --nbarules").GetStartup();
        Assert.Equal(EnvironmentType.Test, startup.EnvironmentType);
        Assert.True(startup.IsSupportMode);
        Assert.True(startup.OverrideWithMeltaniaRules);

        Assert.Equal(EnvironmentType.Uat, Parse("-p -u").GetStartup().EnvironmentType);

        var plain = Parse("");
        Assert.Null(plain.GetStartup().EnvironmentType);
        Assert.False(plain.ChangingEnvironment);
        // -f takes the next token as the profile path, which cannot contain spaces here because of
        // the split.
        Assert.Equal(@"C:\Profiles\Stats", Parse(@"-f C:\Profiles\Stats").ProfilePath);
    }
}
