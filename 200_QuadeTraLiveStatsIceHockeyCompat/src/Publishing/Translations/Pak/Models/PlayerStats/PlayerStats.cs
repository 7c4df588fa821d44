/*
 * Flattens one box-score player, and the goalie record for the same player when there is one, into
 * the fixed fields of a Pak player statistics record. Text fields are fitted to fixed widths and
 * end with a zero byte, flags become 0 or 1, and the goalie argument may be null because every
 * goalie field is read through a null check. Per-period arrays all pass through PerPeriod, which
 * gives each of them the same length.
 */
using System.Linq;
using QuadeTra.LiveStats.IceHockey.Compatibility.Extensions;
using QuadeTra.LiveStats.IceHockey.SharedAggregators.BoxScore.Models;

namespace QuadeTra.LiveStats.IceHockey.Compatibility.Publishing.Translations.Pak.Models.PlayerStats
{
    /// <summary>
    /// One player's record of the player statistics block. Counts are narrowed to short and
    /// per-period values are cut or zero-padded to six periods, as in the team statistics block.
    /// Goalie values stay zero for a player who never stood in goal.
    /// </summary>
    public class PlayerStats
    {
        public PlayerStats(Player player, Goalie goalie)
        {
            // Gives "Last,First"; Trim removes the comma when one part is empty or null, e.g. last
            // name Smith with an empty first name gives "Smith". The result is fitted to 20
            // characters, space-padded on the right, then a zero byte follows.
            PlayerName = (player.LastName + "," + player.FirstName).Trim(',')
                .GetSubstringFilledIfShorterOrNull(20, ' ', PadDirection.Right).AppendZeroByteCharacter();
            // The number is fitted to two characters padded with spaces on the right, then a zero
            // byte closes it.
            PlayerJerseyNumber = player.JerseyNumber.GetSubstringFilledIfShorterOrNull(2, ' ', PadDirection.Right).AppendZeroByteCharacter();
            // A player counts as participating only when both IsActive and Participated are true;
            // an inactive player who participated writes 0.
            Participated = (short)(player.IsActive && player.Participated ? 1 : 0);
            Code = (short)(player.IsStarter ? 1 : 0);

            // The total is taken from the player's own count, not summed from the per-period
            // array.
            ShotsOnGoal = (short)player.ShotsOnGoal;
            ShotsOnGoalPerPeriod = PerPeriod(player.ShotsOnGoalPerPeriod);
            Goals = (short)player.Goals;
            Assists = (short)player.Assists;
            HatTrickGoals = (short)player.HatTrickGoals;
            PowerPlayShotsOnGoal = (short)player.PowerPlayShots;
            ShortHandedShotsOnGoal = (short)player.ShortHandedShots;
            PenaltyShotsOnGoal = (short)player.PenaltyShotsOnGoal;

            PowerPlayGoals = (short)player.PowerPlayGoals;
            ShortHandedGoals = (short)player.ShortHandedGoals;
            GameWinningGoals = (short)player.GameWinningGoals;
            EmptyNetGoals = (short)player.EmptyNetGoals;
            OvertimeGoals = (short)player.OverTimeGoals;
            FirstGoals = (short)player.FirstGoals;
            UnassistedGoals = (short)player.UnassistedGoals;
            PenaltyShotGoals = (short)player.PenaltyShotGoals;
            ShootoutShotGoals = (short)player.ShootoutGoals;
            DelayedPenaltyGoals = (short)player.DelayedPenaltyGoals;
            GameTyingGoals = (short)player.GameTyingGoals;

            PenaltiesTotal = (short)player.Penalties;
            PenaltyMinutesTotal = (short)player.PenaltyMinutes;
            MinorPenalties = (short)player.MinorPenalties;
            MajorPenalties = (short)player.MajorPenalties;
            // Misconducts fill the Misc10 field, game misconducts MiscGame, disqualifications
            // MiscGross and match penalties MiscMatch.
            Misc10Penalties = (short)player.Misconducts;
            MiscGamePenalties = (short)player.GameMisconducts;
            MiscGrossPenalties = (short)player.Disqualifications;
            MiscMatchPenalties = (short)player.MatchPenalties;

            // TotalMinutes includes whole hours and the cast drops the fraction, while Seconds is
            // only the 0 to 59 part, so 65:30 on ice gives 65 minutes and 30 seconds.
            GoalieMinutes = (short)(goalie?.TimeOnIce.TotalMinutes ?? 0);
            GoalieSeconds = (short)(goalie?.TimeOnIce.Seconds ?? 0);
            EmptyNetGoalsAllowed = (short)(goalie?.EmptyNetGoalsAllowed ?? 0);
            GoalsAllowed = (short)(goalie?.GoalsAllowed ?? 0);
            // With no goalie record the empty array is padded by PerPeriod, so the field still
            // holds six zeros.
            GoalsAllowedPerPeriod = PerPeriod(goalie?.GoalsAllowedPerPeriod ?? []);
            Saves = (short)(goalie?.Saves ?? 0);
            SavesPerPeriod = PerPeriod(goalie?.SavesPerPeriod ?? []);
            // 1 only for a goalie record with positive time on ice; a goalie entry with zero time
            // counts 0.
            GamesAtGoalie = (short)(goalie != null && goalie.TimeOnIce > System.TimeSpan.Zero ? 1 : 0);
            PowerPlayGoalsAllowed = (short)(goalie?.PowerPlayGoalsAllowed ?? 0);
            ShortHandedGoalsAllowed = (short)(goalie?.ShortHandedGoalsAllowed ?? 0);
            PenaltyShotSituations = (short)(goalie?.PenaltyShotSituations ?? 0);
            PenaltyShotsAllowed = (short)(goalie?.PenaltyShotsAllowed ?? 0);
            ShootoutGoalsAllowed = (short)(goalie?.ShootoutGoalsAllowed ?? 0);

            Blocks = (short)player.Blocks;
            // Plus and minus are written as two separate counts, not as a net value.
            Plus = (short)player.OnIcePlus;
            Minus = (short)player.OnIceMinus;
            FaceOffsTaken = (short)player.FaceOffs;
            FaceOffsWon = (short)player.FaceOffsWon;
        }

        public string PlayerName { get; }
        public string PlayerJerseyNumber { get; }
        public short Participated { get; }
        /// <summary>
        /// 1 for a starter, else 0.
        /// </summary>
        public short Code { get; }
        public short ShotsOnGoal { get; }
        public short[] ShotsOnGoalPerPeriod { get; }
        public short Goals { get; }
        public short Assists { get; }
        public short HatTrickGoals { get; }
        public short PowerPlayShotsOnGoal { get; }
        public short ShortHandedShotsOnGoal { get; }
        public short PenaltyShotsOnGoal { get; }
        public short PowerPlayGoals { get; }
        public short ShortHandedGoals { get; }
        public short GameWinningGoals { get; }
        public short EmptyNetGoals { get; }
        public short OvertimeGoals { get; }
        public short FirstGoals { get; }
        public short UnassistedGoals { get; }
        public short PenaltyShotGoals { get; }
        public short ShootoutShotGoals { get; }
        public short DelayedPenaltyGoals { get; }
        public short GameTyingGoals { get; }
        public short PenaltiesTotal { get; }
        public short PenaltyMinutesTotal { get; }
        public short MinorPenalties { get; }
        public short MajorPenalties { get; }
        public short Misc10Penalties { get; }
        public short MiscGamePenalties { get; }
        public short MiscGrossPenalties { get; }
        public short MiscMatchPenalties { get; }
        public short GoalieMinutes { get; }
        public short GoalieSeconds { get; }
        public short EmptyNetGoalsAllowed { get; }
        public short GoalsAllowed { get; }
        public short[] GoalsAllowedPerPeriod { get; }
        public short Saves { get; }
        public short[] SavesPerPeriod { get; }
        public short GamesAtGoalie { get; }
        public short Blocks { get; }
        public short PowerPlayGoalsAllowed { get; }
        public short ShortHandedGoalsAllowed { get; }
        public short PenaltyShotSituations { get; }
        public short PenaltyShotsAllowed { get; }
        public short ShootoutGoalsAllowed { get; }
        public short Plus { get; }
        public short Minus { get; }
        public short FaceOffsTaken { get; }
        public short FaceOffsWon { get; }

        /// <summary>
        /// Each value is cast to short and the list filled with zeros up to six, e.g. [3, 1, 2]
        /// gives [3, 1, 2, 0, 0, 0].
        /// </summary>
        private static short[] PerPeriod(int[] values) =>
            values.Select(x => (short)x).GetSubListFilledIfShorter(6, () => (short)0).ToArray();
    }
}
