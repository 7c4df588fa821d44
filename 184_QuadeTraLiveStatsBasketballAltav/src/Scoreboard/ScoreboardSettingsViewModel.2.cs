/*
 * Serializable scoreboard settings: a required flag saying whether the scoreboard can be shown,
 * plus an optional array of scoreboard pages.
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

        [DataMember(Name = "scoreboardScreens")]
        public ScoreboardPage[] ScoreboardScreens { get; set; }
    }
}
