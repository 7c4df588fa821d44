/*
 * Returns system information on request and exposes the last result obtained.
 */
namespace QuadeTra.LiveStats.Configuration.System;

public interface ISystemInformationProvider
{
    SystemInformation LastSystemInformation { get; }

    SystemInformation GetSystemInformation();
}
