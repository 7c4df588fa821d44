/*
 * Picks the system information provider for the running platform by testing Linux, then Windows,
 * then macOS. Any other platform throws NotSupportedException. Each call returns a new instance,
 * so caching happens per instance only.
 */
using System.Runtime.InteropServices;
using QuadeTra.LiveStats.Configuration.System.Linux;
using QuadeTra.LiveStats.Configuration.System.MacOS;
using QuadeTra.LiveStats.Configuration.System.Windows;

namespace QuadeTra.LiveStats.Configuration.System;

public sealed class SystemInformationProviderFactory
{
    public ISystemInformationProvider CreateForCurrentOperatingSystem()
    {
        if (RuntimeInformation.IsOSPlatform(OSPlatform.Linux))
        {
            return new LinuxSystemInformationProvider();
        }

        if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
        {
            return new WindowsSystemInformationProvider();
        }

        if (RuntimeInformation.IsOSPlatform(OSPlatform.OSX))
        {
            return new MacOsSystemInformationProvider();
        }

        throw new NotSupportedException("Current operating system is not supported");
    }
}
