namespace QuadeTra.LiveStats.Configuration.System.MacOS;

public partial class MacOSSystemInformationProvider : ISystemInformationProvider
{
}
