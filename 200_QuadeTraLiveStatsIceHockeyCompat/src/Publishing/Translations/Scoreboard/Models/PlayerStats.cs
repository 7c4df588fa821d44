/*
 * Formats one player's box-score line into fixed-width strings for the scoreboard: a 20-wide name,
 * a 2-wide jersey number, and eleven counters rendered with "D2". GetEmptyPlayerStats builds a
 * filler line from a new Player. StatsTranslator uses that filler to pad each team's list of
 * active players.
 */
using QuadeTra.LiveStats.IceHockey.Compatibility.Extensions;
using QuadeTra.LiveStats.IceHockey.SharedAggregators.BoxScore.Models;

namespace QuadeTra.LiveStats.IceHockey.Compatibility.Publishing.Translations.Scoreboard.Models
{
    public class PlayerStats
    {
        public string Name { get; }
        public string JerseyNumber { get; }
        public string ShotsOnGoal { get; }
        public string Goals { get; }
        public string Assists { get; }
        public string PowerPlayShots { get; }
        public string ShortHandedShots { get; }
        public string Penalties { get; }
        public string PenaltyMinutes { get; }
        public string FaceOffsWon { get; }
        public string FaceOffsLost { get; }
        public string OnIcePlus { get; }
        public string OnIceMinus { get; }

        public PlayerStats(Player player)
        {
            // Trim(',') strips commas only at the ends, so a player with just a last name "Smith"
            // gives "Smith" rather than "Smith,", and a player with neither name gives an empty
            // string before padding.
            Name = (player.LastName + "," + player.FirstName).Trim(',').GetSubstringFilledIfShorterOrNull(20, ' ', PadDirection.Right);
            JerseyNumber = player.JerseyNumber.GetSubstringFilledIfShorterOrNull(2, ' ', PadDirection.Left);
            ShotsOnGoal = player.ShotsOnGoal.ToString("D2");
            Goals = player.Goals.ToString("D2");
            Assists = player.Assists.ToString("D2");
            PowerPlayShots = player.PowerPlayShots.ToString("D2");
            ShortHandedShots = player.ShortHandedShots.ToString("D2");
            Penalties = player.Penalties.ToString("D2");
            PenaltyMinutes = player.PenaltyMinutes.ToString("D2");
            FaceOffsWon = player.FaceOffsWon.ToString("D2");
            FaceOffsLost = player.FaceOffsLost.ToString("D2");
            OnIcePlus = player.OnIcePlus.ToString("D2");
            OnIceMinus = player.OnIceMinus.ToString("D2");
        }

        /// <summary>
        /// The filler row carries whatever a new Player holds, passed through the same formatting
        /// as a real player.
        /// </summary>
        public static PlayerStats GetEmptyPlayerStats()
        {
            return new PlayerStats(new Player());
        }
    }
}
