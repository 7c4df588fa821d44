/*
 * Serializes per-player statistics from the box score. A PlayerStatsSection splits the players by
 * team. The section writes the away header, the away player count and each away player's record,
 * then does the same for home. WritePlayerStats emits one fixed-shape record per player, grouping
 * identity, shooting, goal kinds, penalties, goaltending, blocks, special-team goals allowed and
 * faceoffs, with padding between groups. WritePeriodStats writes a per-period array element by
 * element.
 */
using QuadeTra.LiveStats.IceHockey.Compatibility.Publishing.Translations.Pak.Models.PlayerStats;
using QuadeTra.LiveStats.IceHockey.SharedAggregators.BoxScore;
using QuadeTra.LiveStats.ALTAVAN.Compatibility.Services.Publishing;

namespace QuadeTra.LiveStats.IceHockey.Compatibility.Publishing.Translations.Pak
{
    public static class PakPlayerStatsTranslator
    {
        public static byte[] Translate(BoxScore boxScore)
        {
            var playerStatsSection = new PlayerStatsSection(boxScore);
            var bytesWriter = new BytesWriter();

            bytesWriter.WriteString(playerStatsSection.AwayTeamHeader);
            // The count is taken from AwayPlayers.Count, the same collection iterated next, so the
            // count and the records agree for this team.
            bytesWriter.WriteAsShort(playerStatsSection.AwayPlayers.Count);
            foreach (var awayPlayer in playerStatsSection.AwayPlayers)
            {
                WritePlayerStats(bytesWriter, awayPlayer);
            }

            bytesWriter.WriteString(playerStatsSection.HomeTeamHeader);
            // The home count comes from HomePlayers, the collection iterated right after, just as
            // on the away side.
            bytesWriter.WriteAsShort(playerStatsSection.HomePlayers.Count);
            foreach (var homePlayer in playerStatsSection.HomePlayers)
            {
                WritePlayerStats(bytesWriter, homePlayer);
            }

            return bytesWriter.GetBytes();
        }

        /// <summary>
        /// Every player, skater or goalie, gets the same record shape. Goalie fields are written
        /// for skaters too, and skater fields for goalies.
        /// </summary>
        private static void WritePlayerStats(BytesWriter bytesWriter, PlayerStats player)
        {
            bytesWriter.WriteString(player.PlayerName);
            bytesWriter.WriteString(player.PlayerJerseyNumber);

            bytesWriter.WriteAsShort(player.Participated);
            bytesWriter.WriteEmpty(2);
            bytesWriter.WriteAsShort(player.Code);

            bytesWriter.WriteAsShort(player.ShotsOnGoal);
            // Per-period arrays are written with no length prefix. The record's size therefore
            // depends on how many periods the model's arrays hold.
            WritePeriodStats(bytesWriter, player.ShotsOnGoalPerPeriod);

            bytesWriter.WriteAsShort(player.ShotsOnGoal);
            bytesWriter.WriteAsShort(player.Goals);
            bytesWriter.WriteAsShort(player.Assists);
            bytesWriter.WriteAsShort(player.HatTrickGoals);

            bytesWriter.WriteAsShort(player.PowerPlayShotsOnGoal);
            bytesWriter.WriteAsShort(player.ShortHandedShotsOnGoal);
            bytesWriter.WriteEmpty(2);
            bytesWriter.WriteAsShort(player.PenaltyShotsOnGoal);
            bytesWriter.WriteEmpty(2);

            // Goal kinds run from power-play goals to game-tying goals. This order is part of the
            // layout.
            bytesWriter.WriteAsShort(player.PowerPlayGoals);
            bytesWriter.WriteAsShort(player.ShortHandedGoals);
            bytesWriter.WriteAsShort(player.GameWinningGoals);
            bytesWriter.WriteAsShort(player.EmptyNetGoals);
            bytesWriter.WriteAsShort(player.OvertimeGoals);
            bytesWriter.WriteAsShort(player.FirstGoals);
            bytesWriter.WriteAsShort(player.UnassistedGoals);
            bytesWriter.WriteAsShort(player.PenaltyShotGoals);
            bytesWriter.WriteAsShort(player.ShootoutShotGoals);
            bytesWriter.WriteAsShort(player.DelayedPenaltyGoals);
            bytesWriter.WriteAsShort(player.GameTyingGoals);

            // The penalty group begins with the total count and the total minutes, followed by
            // counts for each kind.
            bytesWriter.WriteAsShort(player.PenaltiesTotal);
            bytesWriter.WriteAsShort(player.PenaltyMinutesTotal);
            bytesWriter.WriteAsShort(player.MinorPenalties);
            bytesWriter.WriteAsShort(player.MajorPenalties);
            bytesWriter.WriteAsShort(player.Misc10Penalties);
            bytesWriter.WriteAsShort(player.MiscGamePenalties);
            bytesWriter.WriteAsShort(player.MiscGrossPenalties);
            bytesWriter.WriteAsShort(player.MiscMatchPenalties);
            bytesWriter.WriteEmpty(10);

            // Goalie time is split into separate minutes and seconds fields.
            bytesWriter.WriteAsShort(player.GoalieMinutes);
            bytesWriter.WriteAsShort(player.GoalieSeconds);
            bytesWriter.WriteAsShort(player.EmptyNetGoalsAllowed);
            bytesWriter.WriteAsShort(player.EmptyNetGoalsAllowed);
            bytesWriter.WriteEmpty(10);

            // This writes goals allowed excluding empty-net goals. For example, a goalie who
            // allowed 4 goals, 1 of them into an empty net, gets 3 here.
            bytesWriter.WriteAsShort(player.GoalsAllowed - player.EmptyNetGoalsAllowed);
            WritePeriodStats(bytesWriter, player.GoalsAllowedPerPeriod);

            bytesWriter.WriteAsShort(player.Saves);
            WritePeriodStats(bytesWriter, player.SavesPerPeriod);
            bytesWriter.WriteEmpty(6);

            // Each field in this stretch is followed by its own padding run: 6 units after games
            // at goalie, 12 after blocks.
            bytesWriter.WriteAsShort(player.GamesAtGoalie);
            bytesWriter.WriteEmpty(6);

            bytesWriter.WriteAsShort(player.Blocks);
            bytesWriter.WriteEmpty(12);

            bytesWriter.WriteAsShort(player.PowerPlayGoalsAllowed);
            bytesWriter.WriteAsShort(player.ShortHandedGoalsAllowed);
            bytesWriter.WriteEmpty(2);
            bytesWriter.WriteAsShort(player.PenaltyShotSituations);
            bytesWriter.WriteAsShort(player.PenaltyShotsAllowed);
            bytesWriter.WriteEmpty(4);

            bytesWriter.WriteAsShort(player.ShootoutGoalsAllowed);

            // Plus and minus are written as two separate values rather than as a net figure.
            bytesWriter.WriteAsShort(player.Plus);
            bytesWriter.WriteAsShort(player.Minus);
            bytesWriter.WriteAsShort(player.FaceOffsTaken);
            bytesWriter.WriteAsShort(player.FaceOffsWon);
            bytesWriter.WriteEmpty(6);
        }

        /// <summary>
        /// This is shared by all the per-player per-period arrays. An empty array writes nothing,
        /// and a null one throws when enumerated.
        /// </summary>
        private static void WritePeriodStats(BytesWriter bytesWriter, short[] statsPerPeriod)
        {
            foreach (var valuePerPeriod in statsPerPeriod)
            {
                bytesWriter.WriteAsShort(valuePerPeriod);
            }
        }
    }
}
