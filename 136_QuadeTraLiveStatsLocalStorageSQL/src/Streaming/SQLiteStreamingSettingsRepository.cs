/*
 * Saves each fixture's streaming settings as one row in table StreamingSettings keyed by fixture
 * id, holding the subscriber and publisher feed lists each as a JSON string. The repository reads,
 * replaces and removes rows through the shared SQLiteRepository and
 * StreamingSettingsEntry.Translate. It rethrows SQLiteException as LocalStorageException.
 */
using QuadeTra.LiveStats.LocalStorage.Streaming;
using Newtonsoft.Json;
using SQLite;

namespace QuadeTra.LiveStats.LocalStorage.SQLite.Streaming
{
    public sealed class SQLiteStreamingSettingsRepository : IStreamingSettingsRepository
    {
        
        private readonly SQLiteRepository _repository;
        public SQLiteStreamingSettingsRepository(SQLiteRepository repository)
        {
            _repository = repository;
        }
        
        public StreamingSettings Get(string fixtureId)
        {
            try
            {
                // An absent row gives null from Find, and Translate returns null for it, so Get
                // yields null for an unknown fixture.
                return StreamingSettingsEntry.Translate(_repository.Perform(c => c.Find<StreamingSettingsEntry>(fixtureId)));
            }
            catch (SQLiteException e)
            {
                throw new LocalStorageException($"Error occurred when loading streaming settings entry for fixture {fixtureId}.", e);
            }
        }

        public void Store(StreamingSettings streamingSettings)
        {
            try
            {

                // The key is the fixture id, so a later store fully replaces both feed lists
                // rather than merging with what was stored.
                _repository.Perform(c => c.InsertOrReplace(StreamingSettingsEntry.Translate(streamingSettings)));
            }
            catch (SQLiteException e)
            {
                throw new LocalStorageException($"Error occurred when storing streaming settingse entry for fixture {streamingSettings.FixtureId}.", e);
            }
        }

        public void Delete(string fixtureId)
        {
            try
            {
                _repository.Perform(c =>
                {
                    // Finding first lets an unknown fixture return before Delete, so removing
                    // settings that were never stored does nothing.
                    var entry = c.Find<StreamingSettingsEntry>(fixtureId);
                    if (entry == null)
                    {
                        return;
                    }

                    c.Delete(entry);

                });
            }
            catch (SQLiteException e)
            {
                throw new LocalStorageException($"Error occurred when deleting streaming settings entry for fixture {fixtureId}.", e);
            }
        }
    }


    [Table("StreamingSettings")]
    public sealed class StreamingSettingsEntry
    {
        [PrimaryKey]
        public string Id { get; set; }
        
        public string SubscribersSettings { get; set; }

        public string PublisherSettings { get; set; }

        public static StreamingSettingsEntry Translate(StreamingSettings model)
        {
            // A null model gives a null entry.
            if (model == null)
            {
                return null;
            }

            // The two lists are serialized separately, so each column holds its own JSON array,
            // and a null list is written as the JSON text null.
            return new StreamingSettingsEntry
            {
                Id = model.FixtureId,
                SubscribersSettings = JsonConvert.SerializeObject(model.SubscribersSettings),
                PublisherSettings = JsonConvert.SerializeObject(model.PublisherSettings)
            };
        }
        public static StreamingSettings Translate(StreamingSettingsEntry entry)
        {
            if (entry == null)
            {
                return null;
            }
            return new StreamingSettings
            {
                FixtureId = entry.Id,
                SubscribersSettings = JsonConvert.DeserializeObject<System.Collections.Generic.List<FeedSettings>>(entry.SubscribersSettings) ?? new(),
                PublisherSettings = JsonConvert.DeserializeObject<System.Collections.Generic.List<FeedSettings>>(entry.PublisherSettings) ?? new(),
            };

        }
    }
}
