/*
 * Data contract returned by the settings call: whether a scoreboard can be shown, and the
 * configured screen pages, sent as "screenPages".
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Scoreboard;

namespace QuadeTra.LiveStats.Basketball.Altavel.Hubs.Scoreboard
{
    [DataContract]
    public class ScoreboardSettingsViewModel
    {
        [DataMember(Name = "canShowScoreboard", IsRequired = true)]
        public bool CanShowScoreboard { get; set; }

        [DataMember(Name = "screenPages", IsRequired = true)]
        public ScoreboardPage[] ScoreboardScreens { get; set; }
    }
}
