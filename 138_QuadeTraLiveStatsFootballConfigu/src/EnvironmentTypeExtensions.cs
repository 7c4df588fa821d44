using System;
using QuadeTra.LiveStats.Configuration.Environments;


namespace QuadeTra.LiveStats.Football.Configuration;

/// <summary>
/// Maps each supported environment to the string fragments used in names and hostnames. Every
/// switch throws NotSupportedException for any other environment, so a new EnvironmentType needs an
/// arm in all three.
/// </summary>
public static class EnvironmentTypeExtensions
{
    /// <summary>
    /// Returns a bare name without a trailing dot, unlike the hostname infixes below.
    /// </summary>
    public static string GetShortName(this EnvironmentType environmentType) =>
        environmentType switch
        {
            EnvironmentType.Production => "prod",
            EnvironmentType.Uat => "uat",
            EnvironmentType.Test => "test",
            _ => throw new NotSupportedException($"Environment '{environmentType}' is not supported."),
        };

    /// <summary>
    /// Infix to be used in the hostname of the fb account subdomain based on the environment
    /// </summary>
    public static string GetHostnameInfixForFootballAccount(this EnvironmentType environmentType)
        => environmentType switch
        {
            EnvironmentType.Production => "",
            EnvironmentType.Uat => "uat.",
            EnvironmentType.Test => "ci.",
            _ => throw new NotSupportedException($"Environment '{environmentType}' is not supported."),
        };

    /// <summary>
    /// Infix to be used in the hostname based on the environment
    /// </summary>
    public static string GetHostNameInfix(this EnvironmentType environmentType)
        => environmentType switch
        {
            EnvironmentType.Production => "",
            EnvironmentType.Uat => "uat.",
            EnvironmentType.Test => "test.",
            _ => throw new NotSupportedException($"Environment '{environmentType}' is not supported."),
        };
}
