/*
 * Contract supplying the currently active license as a detailed result.
 */
using QuadeTra.LiveStats.Basketball.Hubs.Licensing.DataContracts;

namespace QuadeTra.LiveStats.Basketball.Hubs.Licensing
{
    public interface IActiveLicenseProvider
    {
        LicenseDetailedResult GetActiveLicense();
    }
}
