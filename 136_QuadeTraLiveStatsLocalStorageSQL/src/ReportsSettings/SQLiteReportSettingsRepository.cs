/*
 * Reads, writes and removes settings rows per fixture and report type through the shared
 * SQLiteRepository, translating with ReportSettingsEntry in both directions. Each method catches
 * only SQLiteException and rethrows it as a LocalStorageException naming the fixture. Any other
 * exception passes through unchanged.
 */
using System.Linq;
using QuadeTra.LiveStats.LocalStorage.ReportsSettings;
using SQLite;

namespace QuadeTra.LiveStats.LocalStorage.SQLite.ReportsSettings
{
    public sealed class SQLiteReportSettingsRepository : IReportSettingsRepository
    {

        private readonly SQLiteRepository _repository;
        public SQLiteReportSettingsRepository(SQLiteRepository repository)
        {
            _repository = repository;
        }

        public void Store(string fixtureId, string reportType, string settings)
        {
            try
            {
                // InsertOrReplace overwrites any row whose Id equals the new model's Key, so
                // repeated stores under the same key keep only the latest settings.
                _repository.Perform(c => c.InsertOrReplace(ReportSettingsEntry.Translate(new QuadeTra.LiveStats.LocalStorage.ReportsSettings.ReportSettings(fixtureId, reportType, settings))));
            }
            catch (SQLiteException e)
            {
                throw new LocalStorageException($"Error occurred when storing report settings for fixture {fixtureId}.", e);
            }
        }

        public void Delete(string fixtureId)
        {
            try
            {
                // The table is read into an array and filtered in memory before any delete, so the
                // read has finished before rows change. Each match is then deleted in its own
                // Perform call.
                foreach (var entry in _repository.Perform(c => c.Table<ReportSettingsEntry>().ToArray()).Where(e => e?.FixtureId == fixtureId))
                {
                    _repository.Perform(c => c.Delete(entry));
                }
            }
            catch (SQLiteException e)
            {
                throw new LocalStorageException($"Error occurred when deleting reports settings for fixture {fixtureId}.", e);
            }
        }

        public LocalStorage.ReportsSettings.ReportSettings Get(string fixtureId, string reportType)
        {
            try
            {
                // When no row has the key from ConstructKey, Find yields null, which Translate
                // passes on, so Get returns null rather than throwing.
                return ReportSettingsEntry.Translate(_repository.Perform(c => c.Find<ReportSettingsEntry>(LocalStorage.ReportsSettings.ReportSettings.ConstructKey(fixtureId, reportType))));
            }
            catch (SQLiteException e)
            {
                throw new LocalStorageException($"Error occurred when loading reports settings for fixture {fixtureId}.", e);
            }
        }
    }
}
