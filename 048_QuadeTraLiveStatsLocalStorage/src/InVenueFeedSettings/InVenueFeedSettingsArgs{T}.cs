using System;

namespace QuadeTra.LiveStats.LocalStorage.InVenueFeedSettings
{
    /// <summary>
    /// Nothing in this contract raises this argument, since the matching repository declares no
    /// event.
    /// </summary>
    public class InVenueFeedSettingsArgs<T> : EventArgs where T : InVenueFeedSettings
    {
        /// <summary>
        /// Get-only, so the id and settings stay as given to the constructor.
        /// </summary>
        public string FixtureId { get; }
        public T InVenueFeedSettings { get; }

        /// <summary>
        /// Constructor of the argument.
        /// </summary>
        /// <param name="fixtureId">the fixture id of the in venue feed settings</param>
        /// <param name="inVenueFeedSettings">the in venue feed settings that just saved</param>
        public InVenueFeedSettingsArgs(string fixtureId, T inVenueFeedSettings)
        {
            FixtureId = fixtureId;
            InVenueFeedSettings = inVenueFeedSettings;
        }
    }
}
