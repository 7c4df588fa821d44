using System;

namespace QuadeTra.LiveStats.AutoUpdater.Client
{
	public static class VersionExtensions
	{
		public static Version Normalize(this Version version)
		{
			if (version.Major < 0)
			{
				return new Version(0, 0, 0, 0);
			}

			if (version.Minor < 0)
			{
				return new Version(version.Major, 0, 0, 0);
			}

			if (version.Build < 0)
			{
				return new Version(version.Major, version.Minor, 0, 0);
			}

			if (version.Revision < 0)
			{
				return new Version(version.Major, version.Minor, version.Build, 0);
			}

			return version;
		}
	}
}
