/*
 * Wraps reports settings in a document keyed by their fixture id, giving one stored entry per
 * fixture; Translate returns null for null settings.
 */
namespace QuadeTra.LiveStats.LocalStorage.LiteDB.ReportsSettings
{
    public class ReportsSettingsEntry<T> where T : LocalStorage.ReportsSettings.ReportsSettings
    {
        public string Id { get; set; }

        public T ReportsSettings { get; set; }

        public static ReportsSettingsEntry<T> Translate(T model) =>
            model == null
                ? null
                : new ReportsSettingsEntry<T> {Id = model.FixtureId, ReportsSettings = model};
    }
}
