/*
 * Callbacks through which LicenseService reports each outcome, because its get, delete and
 * deactivate operations return nothing. Removals are reported by key alone.
 */
using System.Collections.Generic;

using QuadeTra.eScoresheet.Volleyball.Licensing.Models;

namespace QuadeTra.eScoresheet.Volleyball.Licensing.Notifiers
{
    public interface ILicenseNotifier
    {
        void NotifyLicenseAdded(License license);

        void NotifyActiveLicenseSet(License license);

        void NotifyLicenseDeleted(string key);

        void NotifyLicenseDeactivated(string key);

        void NotifyActiveLicenseGot(License license);

        void NotifyAllLicensesGot(List<License> licenses);
    }
}
