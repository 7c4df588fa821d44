/*
 * Declares per-fixture storage of print and report settings, with get, store and remove keyed by
 * fixture id.
 */
using QuadeTra.LiveStats.Basketball.DataContracts.Printing;

namespace QuadeTra.LiveStats.Basketball.LocalStorage.Printing
{
    public interface IPrintSettingsRepository
    {
        FixturePrintAndReportSettings GetFixturePrintSettings(string fixtureId);

        void StoreFixturePrintSettings(string fixtureId, FixturePrintAndReportSettings settings);

        void RemoveFixturePrintSettings(string fixtureId);
    }
}
