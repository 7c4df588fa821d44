/*
 * A sealed subclass that keeps DefaultLicenseProvider's behaviour unchanged and adds nothing.
 */
using QuadeTra.LiveStats.Licensing.Services;

namespace QuadeTra.LiveStats.Basketball.DesktopApp.Infrastructure.Fiba;

public sealed class FibaDefaultLicenseProvider : DefaultLicenseProvider
{
}
