/*
 * Contract for reading, storing and removing each fixture's print and report settings, keyed by
 * fixture id.
 */
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Printing;

namespace QuadeTra.LiveStats.Basketball.Altavel.LocalStorage.Printing
{
    public interface IPrintSettingsRepository
    {
        FixturePrintAndReportSettings GetFixturePrintSettings(string fixtureId);

        void StoreFixturePrintSettings(string fixtureId, FixturePrintAndReportSettings settings);

        void RemoveFixturePrintSettings(string fixtureId);
    }
}
