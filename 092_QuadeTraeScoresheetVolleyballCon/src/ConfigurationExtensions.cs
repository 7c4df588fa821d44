using System;
using QuadeTra.LiveStats.Configuration.Environments;

namespace QuadeTra.eScoresheet.Volleyball.Configuration;

/// <summary>
/// Static class providing methods that further define Environment Types.
/// </summary>
public static class ConfigurationExtensions
{
    /// <summary>
    /// Get the short name for an <see cref="EnvironmentType"/>
    /// </summary>
    /// <param name="environmentType">The environment type used to get the relevant short name</param>
    /// <param name="isTestMappedToCi">
    /// Determine whether the <see cref="EnvironmentType.Test"/> should be
    /// mapped to CI.
    /// </param>
    public static string GetShortName(this EnvironmentType environmentType, bool isTestMappedToCi = false)
        => environmentType switch
        {
            EnvironmentType.Production => "prod",
            EnvironmentType.Uat => "uat",
            EnvironmentType.Test => isTestMappedToCi ? "ci" : "test",
            _ => throw new NotSupportedException($"Environment '{environmentType}' is not supported.")
        };

    /// <summary>
    /// Get the host name infix for an <see cref="EnvironmentType"/>
    /// </summary>
    /// <param name="environmentType">The environment type to determine the use of a UAT infix.</param>
    /// <param name="isTestMappedToCi">
    /// Determine whether the <see cref="EnvironmentType.Test"/> should be
    /// mapped to CI.
    /// </param>
    public static string GetHostNameInfix(this EnvironmentType environmentType, bool isTestMappedToCi = true) =>
        environmentType switch
        {
            EnvironmentType.Production => string.Empty,
            EnvironmentType.Uat => "uat.",
            EnvironmentType.Test => isTestMappedToCi ? "ci." : "test.",
            _ => throw new NotSupportedException($"Environment '{environmentType}' is not supported.")
        };
}
