/*
 * Uses DefaultLicenseProvider's behaviour unchanged and adds no members.
 */
using QuadeTra.LiveStats.Licensing.Services;

namespace QuadeTra.LiveStats.Basketball.DesktopApp.Infrastructure.Altavan;

public class AltavanDefaultLicenseProvider : DefaultLicenseProvider
{
}
