/*
 * Encodes a game as a stream of ASCII scoreboard records. For each team it writes one record per
 * player followed by a team total record, and after all teams it writes one score-by-period record
 * and one fouls record. Every record is framed as STX, the ASCII body, a four-hex-digit checksum
 * of the body bytes, then ETX. All records are fixed width: player and team records are 82
 * characters, the score record 43 and the fouls record 83, so fields are zero-padded or
 * space-padded rather than variable.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using QuadeTra.LiveStats.ALTAVAN.Compatibility.Basketball.Publishing.DataContracts;
using Game = QuadeTra.LiveStats.ALTAVAN.Compatibility.Basketball.Publishing.DataContracts.Game;

namespace QuadeTra.LiveStats.ALTAVAN.Compatibility.Basketball.Publishing
{
    public class StatCrewSerialScoreboardContentBuilder : IOutputContentBuilder
    {
        private const byte Stx = 0x02;
        private const byte Etx = 0x03;
        private const char PlayerRecordType = '1';
        private const char ScoreRecordType = '2';
        private const char FoulsRecordType = '3';

        public byte[] BuildOutputContent(Game game)
        {
            using (var stream = new MemoryStream())
            {
                WriteGameToStream(game, stream);
                return stream.ToArray();
            }
        }

        private static void WriteGameToStream(Game game, Stream stream)
        {
            // Holds one record body at a time. The ASCII GetBytes overload throws if a body
            // exceeds 100 characters, and the fixed record widths stay under that limit.
            var buffer = new byte[100];
            var checkSumBytes = new byte[4];

            void WriteRecord(string record)
            {
                var size = Encoding.ASCII.GetBytes(record, 0, record.Length, buffer, 0);
                // Checksum example: a body "AB" gives 65 + 66 = 131, which is "0083". At most 100
                // bytes of value 127 or less sum to 12700 (0x319C), so the checksum always fits in
                // four digits.
                var checksum = buffer.Take(size).Sum(cf => (int)cf).ToString("X4");

                Encoding.ASCII.GetBytes(checksum, 0, checksum.Length, checkSumBytes, 0);

                stream.WriteByte(Stx);
                stream.Write(buffer, 0, size);
                stream.Write(checkSumBytes, 0, checkSumBytes.Length);
                stream.WriteByte(Etx);
            }

            // Teams and each team's Players are read directly here, so both must be non-null. The
            // player records come before the team total, team by team.
            foreach (var team in game.Teams)
            {
                foreach (var player in team.Players)
                {
                    WriteRecord(GetPlayerRecord(team, player));
                }
                WriteRecord(GetTeamTotalRecord(team));
            }

            WriteRecord(GetScoreRecord(game));
            WriteRecord(GetFoulsRecord(game));
        }

        private static string GetFoulsRecord(Game game)
        {
            // Has ten 8-character slots: 0 to 4 for the home team and 5 to 9 for any other team.
            // Only on-court players are included, in SortableNumber order. Each slot holds a
            // two-digit shirt number, three-digit fouls and three-digit points; for example, shirt
            // "7", 2 fouls and 15 points give "07002015". Unused slots are eight spaces, and the
            // record ends with "00".
            var record = new StringBuilder(83);

            record.Append(FoulsRecordType);

            var highestNumberPlayerSlots = new Tuple<string, int, int>[10];
            Array.Clear(highestNumberPlayerSlots, 0, highestNumberPlayerSlots.Length);

            if (game.Teams != null)
            {
                foreach (var gameTeam in game.Teams)
                {
                    if (gameTeam.Players != null)
                    {
                        var slot = gameTeam.TeamIndicator == HomeVisitor.Home ? 0 : 5;

                        foreach (var player in gameTeam.Players.Where(p => p.PlayerOnCourt == YesNo.Yes).OrderBy(p => p.SortableNumber))
                        {
                            highestNumberPlayerSlots[slot++] = new Tuple<string, int, int>(player.ScoreboardShirtNumber, player.Statistics?.PersonalFouls ?? 0, player.Statistics?.TotalPoints ?? 0);
                        }
                    }
                }
            }

            foreach (var slot in highestNumberPlayerSlots)
            {
                if (slot != null)
                {
                    record.AppendFormat("{0,2}", (slot.Item1 ?? string.Empty).PadLeft(2, '0'));
                    record.AppendFormat("{0:D3}", slot.Item2);
                    record.AppendFormat("{0:D3}", slot.Item3);
                }
                else
                    record.Append(' ', 8);
            }

            record.AppendFormat("{0:D2}", 0);

            return record.ToString();
        }

        /// <summary>
        /// Has fourteen 3-digit totals: indices 0 to 6 for the home team and 7 to 13 for the
        /// visitor. Regulation periods fill from index 0, and extra periods always start at index
        /// 4. When the regulation period count is not between 1 and 4, every total stays 000.
        /// </summary>
        private static string GetScoreRecord(Game game)
        {
            var record = new StringBuilder(43);

            record.Append(ScoreRecordType);

            var periodTotals = new int[14];
            Array.Clear(periodTotals, 0, periodTotals.Length);

            var numberOfRegulationPeriods = game.Venue?.Rules?.Periods ?? 0;

            int GetPeriodIndex(HomeVisitor teamIndicator, int periodNumber)
            {
                // With 2 regulation periods, period 2 goes to index 1 and period 3, the first
                // extra period, goes to index 3 + 2 - 1 = 4. Period 6 would give index 7, which is
                // out of range and is dropped. Any indicator other than Visitor is placed in the
                // home half.
                var index = (periodNumber <= numberOfRegulationPeriods ? periodNumber : periodNumber + (4 - numberOfRegulationPeriods)) - 1;

                if (index < 0 || index > 6)
                    return -1;
                return teamIndicator == HomeVisitor.Visitor ? index + 7 : index;
            }

            if (numberOfRegulationPeriods >= 1 && numberOfRegulationPeriods <= 4 && game.Teams != null)
            {
                foreach (var gameTeam in game.Teams)
                {
                    var scoresByPeriod = gameTeam.Totals?.StatsByPeriod;
                    if (scoresByPeriod != null)
                    {
                        foreach (var period in scoresByPeriod)
                        {
                            var index = GetPeriodIndex(gameTeam.TeamIndicator, period.PeriodNumber);

                            if (index != -1)
                                periodTotals[index] = period.TotalPoints;
                        }
                    }
                }
            }

            foreach (var periodScore in periodTotals)
            {
                record.AppendFormat("{0:D3}", periodScore);
            }

            return record.ToString();
        }

        /// <summary>
        /// A Pno of -1 marks a team-level row. It shows "TM" and "TEAM", and its minutes column is
        /// left blank. Real players get a lowercase h or v and their name padded to 30 characters.
        /// </summary>
        private static string GetPlayerRecord(Team team, Player player)
        {
            var record = new StringBuilder(82);

            record.Append(PlayerRecordType);

            var teamIndicator = team.TeamIndicator == HomeVisitor.Home ? 'h' : 'v';
            record.AppendFormat("{0,2}", (player.Pno == -1 ? "TM" : player.ScoreboardShirtNumber));
            AppendStatistics(record, player.Statistics, player.Pno != -1);
            record.Append(teamIndicator);
            record.AppendFormat("{0,-30}", player.Pno != -1 ? TruncateName(player.Name) : "TEAM");

            return record.ToString();
        }

        /// <summary>
        /// Uses an uppercase H or V to tell the team total apart from lowercase player rows. The
        /// shirt number column is two spaces and the minutes column is always blank.
        /// </summary>
        private static string GetTeamTotalRecord(Team team)
        {
            var record = new StringBuilder(82);

            record.Append(PlayerRecordType);

            var teamIndicator = team.TeamIndicator == HomeVisitor.Home ? 'H' : 'V';
            record.Append("  ");
            AppendStatistics(record, team.Totals?.Statistics, false);
            record.Append(teamIndicator);
            record.AppendFormat("{0,-30}", TruncateName(team.Name));

            return record.ToString();
        }

        /// <summary>
        /// The {0,-30} format only pads, so names longer than 30 characters are cut here to keep
        /// the record width fixed.
        /// </summary>
        private static string TruncateName(string name)
        {
            var input = name ?? string.Empty;
            return input.Length <= 30 ? input : input.Substring(0, 30);
        }

        /// <summary>
        /// Always appends 48 characters: fifteen 3-digit counts followed by either minutes played
        /// or three spaces.
        /// </summary>
        private static void AppendStatistics(StringBuilder record, Statistics stats, bool appendMinutes)
        {
            if (stats != null)
            {
                record.AppendFormat("{0:D3}", stats.FieldGoalMade);
                record.AppendFormat("{0:D3}", stats.FieldGoalAttempted);
                record.AppendFormat("{0:D3}", stats.ThreePointersMade);
                record.AppendFormat("{0:D3}", stats.ThreePointersAttempted);
                record.AppendFormat("{0:D3}", stats.FreeThrowsMade);
                record.AppendFormat("{0:D3}", stats.FreeThrowsAttempted);
                record.AppendFormat("{0:D3}", stats.OffensiveRebounds);
                record.AppendFormat("{0:D3}", stats.DefensiveRebounds);
                record.AppendFormat("{0:D3}", stats.TotalRebounds);
                record.AppendFormat("{0:D3}", stats.Assists);
                record.AppendFormat("{0:D3}", stats.PersonalFouls);
                record.AppendFormat("{0:D3}", stats.Steals);
                record.AppendFormat("{0:D3}", stats.Turnovers);
                record.AppendFormat("{0:D3}", stats.BlockedShots);
                record.AppendFormat("{0:D3}", stats.TotalPoints);
                if (appendMinutes)
                    record.AppendFormat("{0:D3}", stats.MinutesPlayed);
                else
                    record.Append("   ");
            }
            else
            {
                // When there are no statistics, 45 zeros stand in for the fifteen counts, so the
                // record keeps the same width.
                record.Append('0', 45);
                record.Append("   ");
            }
        }
    }
}
