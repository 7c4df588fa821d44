/*
 * Encodes a game as a stream of fixed-width ASCII records for a serial scoreboard. Each record is
 * framed as STX, the record bytes, a four-hex-digit checksum and ETX. The static helpers build
 * each record as a string, and the local WriteRecord function encodes and frames it using shared
 * buffers. Output order is: for each team, one record per player followed by that team's totals
 * record; then one score-by-period record and one on-court fouls record.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using QuadeTra.LiveStats.ALTAVAN.Compatibility.Basketball.Publishing;
using QuadeTra.LiveStats.ALTAVAN.Compatibility.Basketball.Publishing.DataContracts;

namespace QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Basketball.Publishing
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
            // One buffer is reused for every record. The longest record built here is 83
            // characters, which fits in 100 bytes.
            var buffer = new byte[100];
            var checkSumBytes = new byte[4];

            void WriteRecord(string record)
            {
                var recordByteCount = Encoding.ASCII.GetBytes(record, 0, record.Length, buffer, 0);
                // The checksum is the sum of the record's bytes, written as four uppercase hex
                // digits. For example, '2' followed by 42 '0' characters sums to 50 + 42 × 48 =
                // 2066, which gives "0812". ASCII bytes are at most 127, so 83 bytes sum to at
                // most 10541, and four digits are always enough.
                var checkSumInt = buffer.Take(recordByteCount).Sum(b => (int)b);
                var checkSum = checkSumInt.ToString("X4");
                Encoding.ASCII.GetBytes(checkSum, 0, checkSum.Length, checkSumBytes, 0);

                stream.WriteByte(Stx);
                stream.Write(buffer, 0, recordByteCount);
                stream.Write(checkSumBytes, 0, checkSumBytes.Length);
                stream.WriteByte(Etx);
            }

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

        /// <summary>
        /// Record layout: '3', then ten 8-character slots, then "00", 83 characters in all. A
        /// filled slot holds the zero-padded number, three-digit fouls and three-digit points, so
        /// player 7 with 3 fouls and 12 points gives "07003012". A number longer than two
        /// characters is not cut and widens the record.
        /// </summary>
        private static string GetFoulsRecord(Game game)
        {
            const int HomePlayerCount = 5;
            const int VisitorPlayerCount = 5;
            const int TotalPlayers = HomePlayerCount + VisitorPlayerCount;
            const int PlayerRecordWidth = 8;
            const int RecordLength = 82;

            var record = new StringBuilder(RecordLength + 1);
            record.Append(FoulsRecordType);

            // Slots 0-4 hold home players on court, 5-9 visitors; empty slots are written as eight
            // spaces.
            var teamPlayerFouls = new Tuple<string, int, int>[TotalPlayers];
            System.Array.Clear(teamPlayerFouls, 0, teamPlayerFouls.Length);
            if (game.Teams != null)
            {
                foreach (var team in game.Teams)
                {
                    if (team.Players != null)
                    {
                        // Any team not marked Home fills the visitor slots.
                        var playerIndex = team.TeamIndicator == HomeVisitor.Home ? 0 : HomePlayerCount;

                        foreach (var player in team.Players.Where(p => p.PlayerOnCourt == YesNo.Yes).OrderBy(p => (p.Number ?? string.Empty).PadLeft(2, '0')))
                        {
                            teamPlayerFouls[playerIndex++] = Tuple.Create((player.Number ?? string.Empty).PadLeft(2, '0'), player.Statistics?.PersonalFouls ?? 0, player.Statistics?.TotalPoints ?? 0);
                        }
                    }
                }
            }

            foreach (var playerFoul in teamPlayerFouls)
            {
                if (playerFoul != null)
                {
                    record.AppendFormat("{0,2}", (playerFoul.Item1 ?? string.Empty).PadLeft(2, '0'));
                    record.AppendFormat("{0:D3}", playerFoul.Item2);
                    record.AppendFormat("{0:D3}", playerFoul.Item3);
                }
                else
                {
                    record.Append(' ', PlayerRecordWidth);
                }
            }

            record.AppendFormat("{0:D2}", 0);

            return record.ToString();
        }

        /// <summary>
        /// Record layout: '2', then fourteen three-digit scores, 43 characters in all. The first
        /// seven are home periods and the next seven are visitor periods. A regulation count
        /// outside 1 to 4, including missing rules read as 0, leaves every score at zero.
        /// </summary>
        private static string GetScoreRecord(Game game)
        {
            const int TotalPeriods = 7;
            const int MaxRegulationPeriods = 4;
            const int SeparateTotalWhenUsed = 0;
            const int VisitorTotalOffset = TotalPeriods + SeparateTotalWhenUsed;
            const int EndOfCountedPeriods = VisitorTotalOffset + TotalPeriods;
            const int UnusedPeriods = 0;

            const int RecordIndicatorPosition = 1;
            const int ScoreRecordWidth = 3;
            const int RecordLength = RecordIndicatorPosition + (EndOfCountedPeriods + UnusedPeriods) * ScoreRecordWidth;

            var record = new StringBuilder(RecordLength);
            record.Append(ScoreRecordType);

            var teamPeriodScore = new int[EndOfCountedPeriods + UnusedPeriods];
            System.Array.Clear(teamPeriodScore, 0, teamPeriodScore.Length);
            var numberOfRegulationPeriods = game.Venue?.Rules?.Periods ?? 0;

            int GetPeriodIndex(HomeVisitor teamIndicator, int periodNumber)
            {
                const int VisitorPeriodAdjustment = VisitorTotalOffset;

                // Overtime is shifted so that it always starts at the fifth slot. With 2
                // regulation periods, period 3 gives 3 + (4 − 2) − 1 = index 4, and slots 2 and 3
                // stay zero. With 4 regulation periods, period 8 gives index 7, which is out of
                // range, so it is dropped.
                var i = (periodNumber > numberOfRegulationPeriods ? periodNumber + (MaxRegulationPeriods - numberOfRegulationPeriods) : periodNumber) - 1;
                if (i is < 0 or >= TotalPeriods)
                {
                    return -1;
                }

                return teamIndicator == HomeVisitor.Visitor ? VisitorPeriodAdjustment + i : i;
            }

            if (numberOfRegulationPeriods is >= 1 and <= MaxRegulationPeriods && game.Teams != null)
            {
                foreach (var team in game.Teams)
                {
                    var statsByPeriod = team.Totals?.StatsByPeriod;
                    if (statsByPeriod != null)
                    {
                        foreach (var stats in statsByPeriod)
                        {
                            var i = GetPeriodIndex(team.TeamIndicator, stats.PeriodNumber);
                            if (i != -1)
                            {
                                // If a team lists the same period twice, the later entry
                                // overwrites the earlier one.
                                teamPeriodScore[i] = stats.TotalPoints;
                            }
                        }
                    }
                }
            }

            foreach (var score in teamPeriodScore)
            {
                record.AppendFormat("{0:D3}", score);
            }

            return record.ToString();
        }

        /// <summary>
        /// Record layout: '1', a two-character number or "TM" when Pno is -1, 48 characters of
        /// statistics with minutes only for real players, lowercase 'h' or 'v', then the name
        /// left-aligned in 30 characters, 82 in all. Any team not marked Home is written as 'v'.
        /// </summary>
        private static string GetPlayerRecord(Team team, Player player)
        {
            const int TeamNameWidth = 30;
            const int RecordLength = 82;

            var record = new StringBuilder(RecordLength);
            record.Append(PlayerRecordType);

            var h_v = team.TeamIndicator == HomeVisitor.Home ? 'h' : 'v';

            if (player.Pno != -1)
            {
                record.AppendFormat("{0,2}", (player.Number ?? string.Empty).PadLeft(2, '0'));
            }
            else
            {
                record.Append("TM"); // team total player number
            }

            AppendStatistics(record, player.Statistics, player.Pno != -1);
            record.Append(h_v);

            record.AppendFormat("{0,-" + TeamNameWidth + "}", player.Pno != -1 ? TruncateName(player.Name) : "TEAM");

            return record.ToString();
        }

        /// <summary>
        /// Same layout as a player record, but with a blank number, no minutes, an uppercase side
        /// letter and the team name.
        /// </summary>
        private static string GetTeamTotalRecord(Team team)
        {
            const int TeamNameWidth = 30;
            const int RecordLength = 82;

            var record = new StringBuilder(RecordLength);
            record.Append(PlayerRecordType);

            var h_v = team.TeamIndicator == HomeVisitor.Home ? 'H' : 'V'; // Must be uppercase

            record.Append("  "); // No team number

            AppendStatistics(record, team.Totals.Statistics, false);

            record.Append(h_v);

            record.AppendFormat("{0,-" + TeamNameWidth + "}", TruncateName(team.Name));

            return record.ToString();
        }

        /// <summary>
        /// A null name becomes empty and a longer name is cut to 30 characters, so the padded name
        /// field stays exactly 30 wide.
        /// </summary>
        private static string TruncateName(string name)
        {
            var safeName = name ?? string.Empty;
            const int MaxNameLength = 30;
            if (safeName.Length <= MaxNameLength)
            {
                return safeName;
            }

            return safeName.Substring(0, MaxNameLength);
        }

        /// <summary>
        /// Writes fifteen three-digit fields (45 characters) plus three characters for minutes or
        /// blanks. Null statistics write 45 zeros and three blanks, so the record keeps the same
        /// width. Values above 999 print more digits.
        /// </summary>
        private static void AppendStatistics(StringBuilder record, Statistics stats, bool appendMinutes)
        {
            const int StatisticsLength = 45;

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
                {
                    record.AppendFormat("{0:D3}", stats.MinutesPlayed);
                }
                else
                {
                    record.Append("   ");
                }
            }
            else
            {
                record.Append('0', StatisticsLength);
                record.Append("   ");
            }
        }
    }
}
