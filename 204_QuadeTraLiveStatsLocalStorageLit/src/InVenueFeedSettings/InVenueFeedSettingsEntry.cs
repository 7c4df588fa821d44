/*
 * Wraps in-venue feed settings in a document whose Id is the settings' fixture id, so each fixture
 * has one stored entry; Translate maps null to null.
 */
namespace QuadeTra.LiveStats.LocalStorage.LiteDB.InVenueFeedSettings
{
    public class InVenueFeedSettingsEntry<T> where T : LocalStorage.InVenueFeedSettings.InVenueFeedSettings
    {
        public string Id { get; set; }

        public T InVenueFeedSettings { get; set; }

        public static InVenueFeedSettingsEntry<T> Translate(T model) =>
            model == null
                ? null
                : new InVenueFeedSettingsEntry<T> {Id = model.FixtureId, InVenueFeedSettings = model};
    }
}
