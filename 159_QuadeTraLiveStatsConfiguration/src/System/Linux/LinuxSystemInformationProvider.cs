/*
 * Linux system information provider: GetSystemInformation logs an error and returns a default
 * SystemInformation on each call, while reading LastSystemInformation throws
 * NotSupportedException.
 */
using System;
using QuadeTra.Logging;

namespace QuadeTra.LiveStats.Configuration.System.Linux;

public class LinuxSystemInformationProvider : ISystemInformationProvider
{
    private static readonly ILogger _logger = LoggerManager.GetLogger<LinuxSystemInformationProvider>();

    public SystemInformation LastSystemInformation => throw new NotSupportedException("Linux system information provider is not implemented.");

    public SystemInformation GetSystemInformation()
    {
        _logger.Error("Linux system information provider is not implemented.");
        return new SystemInformation();
    }
}
