using System.Runtime.Serialization;
using QuadeTra.LiveStats.LocalStorage.InVenueFeedSettings;
using SQLite;

namespace QuadeTra.LiveStats.LocalStorage.SQLite.InVenueFeedSettings
{
    /// <summary>
    /// Settings for in-venue feeds for a given fixture.
    /// </summary>
    [global::SQLite.Table("InVenueFeedSettings")]
    public sealed class InVenueFeedSettingsEntry
    {
        /// <summary>
        /// The unique identifier for the fixture
        /// </summary>
        [global::SQLite.PrimaryKey]
        public string Id { get; set; }

        /// <summary>
        /// Whether or not the in-venue feed is currently switched on
        /// </summary>
        [DataMember]
        public bool IsOn { get; set; }

        /// <summary>
        /// The port number used to host the feed
        /// </summary>
        [DataMember]
        public int PortNumber { get; set; }

        /// <summary>
        /// Translates the given model instance into an entry instance
        /// </summary>
        public static InVenueFeedSettingsEntry Translate(QuadeTra.LiveStats.LocalStorage.InVenueFeedSettings.InVenueFeedSettings model)
        {
            // A null model maps to a null entry so both Translate overloads pass null straight
            // through rather than throwing.
            if (model == null)
            {
                return null;
            }

            // The fixture identifier becomes the primary key, so there is at most one settings row
            // per fixture and a later store for the same fixture replaces it.
            return new InVenueFeedSettingsEntry
            {
                Id = model.FixtureId,
                IsOn = model.IsOn,
                PortNumber = model.PortNumber
            };
        }

        /// <summary>
        /// Translates the given entry instance into a model instance
        /// </summary>
        public static QuadeTra.LiveStats.LocalStorage.InVenueFeedSettings.InVenueFeedSettings Translate(InVenueFeedSettingsEntry entry)
        {
            if (entry == null)
            {
                return null;
            }

            return new QuadeTra.LiveStats.LocalStorage.InVenueFeedSettings.InVenueFeedSettings
            {
                FixtureId = entry.Id,
                IsOn = entry.IsOn,
                PortNumber = entry.PortNumber
            };
        }
    }
}
