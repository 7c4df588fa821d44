/*
 * Turns a Game into one fixed-width ASCII download for a serial scoreboard. It writes a header
 * opened by STX, then a context record with the game number, team keys, names, scores and
 * five-game line scores. Then, for each team in turn, it writes the totals, then the five per-game
 * attack slots, then twelve player rows, and finally a single ETX trailer. Every field is cut or
 * padded to a set width, so when values fit their widths each field keeps a fixed offset. Teams[0]
 * is written as visitor and Teams[1] as home, and each record is built as a string and written
 * through one shared lambda in that order.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using QuadeTra.LiveStats.ALTAVAN.Compatibility.Volleyball.Publishing;
using QuadeTra.LiveStats.ALTAVAN.Compatibility.Volleyball.Publishing.DataContracts;
using QuadeTra.LiveStats.ALTAVAN.Compatibility.Volleyball.Feed.DataContracts;
using QuadeTra.LiveStats.ALTAVAN.Compatibility.Volleyball.Feed.DataContracts.Messages;
namespace QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Volleyball.Publishing
{
    /// <summary>
    /// Implements IOutputContentBuilder for the serial scoreboard format; it holds only constants,
    /// so one instance can build any number of games.
    /// </summary>
    public class StatCrewSerialScoreboardContentBuilder : IOutputContentBuilder
    {
        /// <summary>
        /// Control characters framing the download: STX opens the header and ETX is the whole
        /// trailer.
        /// </summary>
        private const char STX = (char)2;
        private const char ETX = (char)3;
        /// <summary>
        /// Equals the 16-character header plus the 2753 characters declared in it. With two teams,
        /// that is 104 context + 2×96 totals + 2×76 attacks + 2×1152 players + 1 trailer = 2753.
        /// </summary>
        private const int SB_DATA_BLOCK_SIZE = 2769;


        /// <summary>
        /// Writes into a MemoryStream and returns its bytes, so the result is the complete download
        /// in one array.
        /// </summary>
        public byte[] BuildOutputContent(Game game)
        {
            using (var stream = new MemoryStream())
            {
                WriteGameToStream(game, stream);
                return stream.ToArray();
            }
        }

        // -----------------------------------------------------------------------

        private static void WriteGameToStream(Game game, Stream stream)
        {
            // Reused for every record; the largest record, a team's twelve player rows, is 1152
            // characters and fits in 1500 bytes.
            byte[] buffer = new byte[1500];

            // The number of bytes written to the download.
            int writtenBytes = 0;

            // Encodes a record as ASCII into the shared buffer and appends it to the stream.
            // Non-ASCII characters become '?', so each character stays one byte and the field
            // widths hold.
            Action<string> WriteRecord = record =>
            {
                int size = System.Text.Encoding.ASCII.GetBytes(record, 0, record.Length, buffer, 0);
                stream.Write(buffer, 0, size);
                writtenBytes += size;
            };

            // Order matters: header, then context, then each group looped over all teams before
            // the next group starts. This puts every team's totals before any team's attack
            // record.
            WriteRecord(GetHeaderBlock());
            WriteRecord(GetContextBlock(game));
            // The current game number is repeated in each team's totals record as its game request
            // field.
            int game_request = game.Status.Game;

            foreach (var team in game.Teams)
            {
                WriteRecord(GetTeamTotalStatsBlock(team, game_request));
            }

            foreach (var team in game.Teams)
            {
                WriteRecord(GetTeamAttacksByGame(team));
            }

            foreach (var team in game.Teams)
            {
                WriteRecord(GetTeamPlayersStats(team));
            }

            WriteRecord(GetTrailerBlock());
        }

        /// <summary>
        /// Builds the 104-character context record: game 2, visitor and home keys 8 each, names 20
        /// each, then per side a 3-digit total plus five 3-digit line-score slots, then 10 spaces.
        /// Example: game 3 gives "03".
        /// </summary>
        private static string GetContextBlock(Game game)
        {
            StringBuilder buffer = new StringBuilder(104);

            buffer.Append(game.Status.Game.ToString().PadLeft(2, '0'));

            // Team ids are cut to 8 characters or padded right with spaces, so "ABC" becomes "ABC
            // " and a 12-character id keeps its first 8.
            string visitorTeamKey = game.Teams[0].TeamId.Length > 8 ? game.Teams[0].TeamId.Substring(0, 8) : game.Teams[0].TeamId;
            visitorTeamKey = visitorTeamKey.Length < 8 ? visitorTeamKey.PadRight(8, ' ') : visitorTeamKey;
            buffer.Append(visitorTeamKey);

            string homeTeamKey = game.Teams[1].TeamId.Length > 8 ? game.Teams[1].TeamId.Substring(0, 8) : game.Teams[1].TeamId;
            homeTeamKey = homeTeamKey.Length < 8 ? homeTeamKey.PadRight(8, ' ') : homeTeamKey;
            buffer.Append(homeTeamKey);

            string visitorTeamName = game.Teams[0].Name.Length > 20 ? game.Teams[0].Name.Substring(0, 20) : game.Teams[0].Name;
            visitorTeamName = visitorTeamName.Length < 20 ? visitorTeamName.PadRight(20, ' ') : visitorTeamName;
            buffer.Append(visitorTeamName);

            string homeTeamName = game.Teams[1].Name.Length > 20 ? game.Teams[1].Name.Substring(0, 20) : game.Teams[1].Name;
            homeTeamName = homeTeamName.Length < 20 ? homeTeamName.PadRight(20, ' ') : homeTeamName;
            buffer.Append(homeTeamName);

            buffer.Append(game.Status.VisitorScore.ToString().PadLeft(3, '0')); // Visitor Total Game Score

            // The line score fills five 3-digit slots. Three games of 25, 20 and 25 points write
            // "025020025" and then two "000" slots, and a missing LineScore writes fifteen zeros.
            int visitingTemLineScoreFiller = 5;
            if (game.Teams[0].LineScore != null)
            {
                foreach (LineGame lineGame in game.Teams[0].LineScore.LineGame)
                {
                    buffer.Append(lineGame.Points.ToString().PadLeft(3, '0'));
                }

                visitingTemLineScoreFiller -= game.Teams[0].LineScore.LineGame.Count();
                while (visitingTemLineScoreFiller != 0)
                {
                    visitingTemLineScoreFiller--;
                    buffer.Append("000");
                }
            }
            else
            {
                while (visitingTemLineScoreFiller != 0)
                {
                    visitingTemLineScoreFiller--;
                    buffer.Append("000");
                }
            }

            buffer.Append(game.Status.HomeScore.ToString().PadLeft(3, '0')); // Home Total Game Score

            // Same five-slot layout for the home side, read from Teams[1].
            int homeTemLineScoreFiller = 5;
            if (game.Teams[1].LineScore != null)
            {
                foreach (LineGame lineGame in game.Teams[1].LineScore.LineGame)
                {
                    buffer.Append(lineGame.Points.ToString().PadLeft(3, '0'));
                }

                homeTemLineScoreFiller -= game.Teams[1].LineScore.LineGame.Count();

                while (homeTemLineScoreFiller != 0)
                {
                    homeTemLineScoreFiller--;
                    buffer.Append("000");
                }
            }
            else
            {
                while (homeTemLineScoreFiller != 0)
                {
                    homeTemLineScoreFiller--;
                    buffer.Append("000");
                }
            }

            // Ten trailing spaces complete the 104-character record.
            buffer.Append(getFillerString(10, ' '));

            return buffer.ToString();
        }

        /// <summary>
        /// Builds the 16-character header: STX, three NUL characters, block type, declared length
        /// and four NUL characters.
        /// </summary>
        private static string GetHeaderBlock()
        {
            StringBuilder buffer = new StringBuilder(16);

            // 1 character 0x02
            buffer.Append(STX); // Start Transmission

            // 3 characters filler
            buffer.Append(getFillerString(3, '\0'));

            // Serial or download block type
            string dataBlockTypeStx = "0001";
            buffer.Append(dataBlockTypeStx);

            // data block length
            string dataBlockLen = "2753";
            // Matches the sum of all records that follow with two teams, ending ETX included. Any
            // change to a record width changes this total.
            buffer.Append(dataBlockLen);

            // 4 Character Filler
            buffer.Append(getFillerString(4, '\0'));

            return buffer.ToString();
        }

        /// <summary>
        /// The trailer is the single ETX character, counted in the declared 2753-character length.
        /// </summary>
        private static string GetTrailerBlock()
        {
            StringBuilder buffer = new StringBuilder(1);

            // 1 character 0x03
            buffer.Append(ETX);

            return buffer.ToString();
        }

        /// <summary>
        /// Returns value repeated size times; a size of 0 yields an empty string.
        /// </summary>
        private static string getFillerString(int size, char value)
        {
            StringBuilder buffer = new StringBuilder(size);
            while (size != 0)
            {
                size--;
                buffer.Append(value);
            }
            return buffer.ToString();
        }

        /// <summary>
        /// Builds one 96-character team record: 24 characters of name, filler and game request, 70
        /// of stats or zeros, and 2 of filler.
        /// </summary>
        private static string GetTeamTotalStatsBlock(Team team, int currentGame)
        {
            StringBuilder buffer = new StringBuilder(96);

            AppendTeamTotalStatistics(buffer, team, currentGame);

            return buffer.ToString();
        }

        /// <summary>
        /// Builds a 76-character record of five 15-character slots and a trailing space. Each slot
        /// holds 3-digit kills, errors and attempts plus a 6-wide right-aligned percentage, so 12,
        /// 3, 30 and ".300" give "012003030  .300". Unplayed games, or a null AttackbByGame, become
        /// fifteen zeros.
        /// </summary>
        private static string GetTeamAttacksByGame(Team team)
        {
            StringBuilder buffer = new StringBuilder(76);
            int attackByGameFiller = 5;
            if (team.AttackbByGame != null)
            {
                foreach (AttackGame attackGame in team.AttackbByGame.AttackGame)
                {
                    buffer.Append(attackGame.Kills.ToString().PadLeft(3, '0'));
                    buffer.Append(attackGame.Errors.ToString().PadLeft(3, '0'));
                    buffer.Append(attackGame.TotalAttack.ToString().PadLeft(3, '0'));
                    // The percentage is padded but not cut, so it must be at most 6 characters to
                    // keep the slot at 15.
                    buffer.Append(attackGame.HittingPercentage.ToString().PadLeft(6, ' '));
                }

                attackByGameFiller -= team.AttackbByGame.AttackGame.Count();
                while (attackByGameFiller != 0)
                {
                    attackByGameFiller--;
                    buffer.Append('0', 15);
                }
            }
            else
            {
                while (attackByGameFiller != 0)
                {
                    attackByGameFiller--;
                    buffer.Append('0', 15);
                }
            }

            //End
            buffer.Append(' ');

            return buffer.ToString();
        }
        /// <summary>
        /// Emits exactly twelve 96-character player rows (1152 characters): real players first,
        /// chosen by priority, then zero-filled rows for any slots left.
        /// </summary>
        private static string GetTeamPlayersStats(Team team)
        {
            StringBuilder buffer = new StringBuilder(1152);

            int playerStatFiller = 12;
            // Sorting by number length and then by text gives natural order for plain numbers:
            // "1", "10", "2" become "1", "2", "10".
            var listOfPlayer = team.Players.OrderBy(x => x.Number.Length)
                .ThenBy(x => x.Number)
                .ToList();

            // Stays true only when no player has any SetInformation entry, meaning no set has
            // started for this team.
            bool teamHasMatched = true;

            foreach (Player player in listOfPlayer)
            {
                if (player.SetInformation != null)
                {
                    if (player.SetInformation.Count() > 0)
                    {
                        teamHasMatched = false;
                        break;
                    }
                }
            }

            // if it is the first set, then the statistics of players on a full
            if (teamHasMatched)
            {
                // Before any set, roster order decides: the first twelve players with a non-null
                // SetInformation are listed. Players with null SetInformation are never shown,
                // because row building reads that list.
                foreach (Player player in listOfPlayer)
                {
                    if (playerStatFiller == 0)
                    {
                        playerStatFiller = 0;
                        break;
                    }

                    if (player.SetInformation != null)
                    {
                        buffer.Append(GetPlayerStatsBlock(team, player));
                        playerStatFiller--;
                    }
                }
            }
            else
            {
                // Holds the Pnos already written, so each of the three passes skips them and no
                // player appears twice. The priority is: active in the latest set, then played in
                // any set, then the rest of the roster.
                List<int> addPlayer = new List<int>();

                // search for the players who are active
                foreach (Player player in listOfPlayer)
                {
                    if (playerStatFiller == 0)
                    {
                        break;
                    }

                    if (!addPlayer.Contains(player.Pno))
                    {
                        if (player.SetInformation != null)
                        {
                            // An empty SetInformation can reach here when other players already
                            // have sets, so it is checked before Last().
                            if (player.SetInformation.Count() > 0 && player.SetInformation.Last().Active)
                            {
                                buffer.Append(GetPlayerStatsBlock(team, player));
                                addPlayer.Add(player.Pno);
                                playerStatFiller--;
                            }
                        }
                    }
                }

                // search of the players who have a full
                foreach (Player player in listOfPlayer)
                {
                    if (playerStatFiller == 0)
                    {
                        break;
                    }

                    if (!addPlayer.Contains(player.Pno))
                    {
                        if (player.SetInformation != null)
                        {
                            // Players who are not active now but played in some set come second.
                            if (player.SetInformation.Where(x => x.HasPlayed).Count() > 0)
                            {
                                buffer.Append(GetPlayerStatsBlock(team, player));
                                addPlayer.Add(player.Pno);
                                playerStatFiller--;
                            }
                        }
                    }
                }

                // seach for the rest players
                foreach (Player player in listOfPlayer)
                {
                    if (playerStatFiller == 0)
                    {
                        playerStatFiller = 0;
                        break;
                    }

                    if (!addPlayer.Contains(player.Pno))
                    {
                        if (player.SetInformation != null)
                        {
                            // Remaining players with SetInformation fill whatever slots the first
                            // two passes left, in roster order.
                            buffer.Append(GetPlayerStatsBlock(team, player));
                            addPlayer.Add(player.Pno);
                            playerStatFiller--;
                        }
                    }
                }
            }

            // Each blank row is 96 characters and mirrors a real row's widths. It has 22 spaces
            // for name and number, 11 zeros for sets played and the attack counts, zero counts and
            // ".000" percentages at the same widths, then 3 spaces for flag and filler. For
            // example, nine listed players leave three blank rows.
            while (playerStatFiller != 0)
            {
                string zeroPercentage = ".000";
                buffer.Append(' ', 22); // name
                buffer.Append('0', 11); // No stats
                buffer.Append(zeroPercentage.PadLeft(6, ' '));
                buffer.Append('0', 6); // kills, errors
                buffer.Append(zeroPercentage.PadLeft(5, ' '));
                buffer.Append('0', 9); // assists, errors
                buffer.Append(zeroPercentage.PadLeft(5, ' '));
                buffer.Append('0', 24); // aces, errors, digs, be, sb, ba, be, tb
                buffer.Append(zeroPercentage.PadLeft(5, ' '));
                buffer.Append(' ', 3); // Libero or *
                playerStatFiller--;
            }

            return buffer.ToString();
        }

        /// <summary>
        /// Builds one player's 96-character row in its own builder.
        /// </summary>
        private static string GetPlayerStatsBlock(Team team, Player player)
        {
            StringBuilder buffer = new StringBuilder(96);

            AppendPlayerTotalStatistics(buffer, player);

            return buffer.ToString();
        }

        /// <summary>
        /// Writes the team name cut or padded to 20, 2 spaces, the 2-digit game number, 70 stats
        /// characters and 2 spaces. With no Totals, 70 zeros keep the same width.
        /// </summary>
        private static void AppendTeamTotalStatistics(StringBuilder buffer, Team team, int currentGame)
        {
            string teamName = team.Name.Length > 20 ? team.Name.Substring(0, 20) : team.Name;
            teamName = teamName.Length < 20 ? teamName.PadRight(20, ' ') : teamName;

            buffer.Append(teamName);
            buffer.Append(getFillerString(2, ' ')); // Filler
            buffer.Append(currentGame.ToString().PadLeft(2, '0')); // game request

            if (team.Totals != null)
            {
                Totals teamTotals = team.Totals;

                buffer.Append(teamTotals.TotalAttacks.Kills.ToString().PadLeft(3, '0'));
                buffer.Append(teamTotals.TotalAttacks.Errors.ToString().PadLeft(3, '0'));
                buffer.Append(teamTotals.TotalAttacks.TotalAttempts.ToString().PadLeft(3, '0'));
                // Percentages are cut to the field width (6 for attack, 5 elsewhere) and
                // right-aligned, so ".2857142" becomes ".28571" here and ".2857" below.
                string attackPercentage = teamTotals.TotalAttacks.AttackPercentage.Length > 6 ? teamTotals.TotalAttacks.AttackPercentage.Substring(0, 6) : teamTotals.TotalAttacks.AttackPercentage;
                buffer.Append(attackPercentage.PadLeft(6, ' '));

                buffer.Append(teamTotals.TotalSets.Assists.ToString().PadLeft(3, '0'));
                buffer.Append(teamTotals.TotalSets.TotalAttempts.ToString().PadLeft(3, '0'));
                string assistPercentage = teamTotals.TotalSets.AssistPercentage.Length > 5 ? teamTotals.TotalSets.AssistPercentage.Substring(0, 5) : teamTotals.TotalSets.AssistPercentage;
                buffer.Append(assistPercentage.PadLeft(5, ' '));

                buffer.Append(teamTotals.TotalServes.Aces.ToString().PadLeft(3, '0'));
                buffer.Append(teamTotals.TotalServes.Errors.ToString().PadLeft(3, '0'));
                buffer.Append(teamTotals.TotalServes.TotalAttempts.ToString().PadLeft(3, '0'));
                string servicePercentage = teamTotals.TotalServes.ServicePercentage.Length > 5 ? teamTotals.TotalServes.ServicePercentage.Substring(0, 5) : teamTotals.TotalServes.ServicePercentage;
                buffer.Append(servicePercentage.PadLeft(5, ' '));

                buffer.Append(teamTotals.TotalDigs.Digs.ToString().PadLeft(3, '0'));
                buffer.Append(teamTotals.TotalMisc.BallHandlingErrors.ToString().PadLeft(3, '0'));

                buffer.Append(teamTotals.TotalBlocks.BlockSolo.ToString().PadLeft(3, '0'));
                buffer.Append(teamTotals.TotalBlocks.BlockAssists.ToString().PadLeft(3, '0'));
                buffer.Append(teamTotals.TotalBlocks.BlockErrors.ToString().PadLeft(3, '0'));

                int totalBlocks = 0;
                // Only the integer part of the block total is kept: "12.5" becomes 12 and is
                // written as "012"; text that fails to parse writes "000".
                int.TryParse(teamTotals.TotalBlocks.TotalBlocks.Split('.')[0], out totalBlocks);
                buffer.Append(totalBlocks.ToString().PadLeft(3, '0'));

                int receptions = 0;
                int.TryParse(teamTotals.TotalDigs.TotalAttempts, out receptions);
                int receptionErros = 0;
                int.TryParse(teamTotals.TotalDigs.Errors, out receptionErros);

                // Good receptions are attempts minus errors: 25 attempts with 3 errors give "022",
                // and an unparsable value counts as 0.
                buffer.Append((receptions - receptionErros).ToString().PadLeft(3, '0'));
                buffer.Append(teamTotals.TotalDigs.Errors.ToString().PadLeft(3, '0'));
                string receptionPecentage = teamTotals.TotalDigs.ReceptionPercentage.Length > 5 ? teamTotals.TotalDigs.ReceptionPercentage.Substring(0, 5) : teamTotals.TotalDigs.ReceptionPercentage;
                buffer.Append(receptionPecentage.PadLeft(5, ' '));

                // This space is the 70th stats character, matching the width of the zero branch.
                buffer.Append(getFillerString(1, ' ')); // Filler
            }
            else
            {
                buffer.Append('0', 70); // Team No Match Info
            }

            buffer.Append(getFillerString(2, ' ')); // Filler
        }

        /// <summary>
        /// Builds one 96-character player row with these widths: name 20, number 2, sets played 2,
        /// attack 15, setting 11, serving 14, digs 3, ball-handling errors 3, blocks 12, reception
        /// 11, flag 1 and 2 spaces. Each missing stat group is replaced by zeros of the same width.
        /// SetInformation is read without a null check, and every caller passes only players whose
        /// SetInformation is set.
        /// </summary>
        private static void AppendPlayerTotalStatistics(StringBuilder buffer, Player teamPlayer)
        {
            //Player Names
            string playerName = teamPlayer.Name.Length > 20 ? teamPlayer.Name.Substring(0, 20) : teamPlayer.Name;
            playerName = playerName.Length < 20 ? playerName.PadRight(20, ' ') : playerName;

            buffer.Append(playerName);
            // The number is zero-padded to 2 but not cut, so "7" becomes "07".
            buffer.Append(teamPlayer.Number.ToString().PadLeft(2, '0'));
            // Sets played counts entries with HasPlayed; three sets with two played gives "02".
            buffer.Append(teamPlayer.SetInformation.Where(x => x.HasPlayed).Count().ToString().PadLeft(2, '0'));

            if (teamPlayer.PlayerAttacks != null)
            {
                Attack attack = teamPlayer.PlayerAttacks;
                buffer.Append(attack.Kills.ToString().PadLeft(3, '0'));
                buffer.Append(attack.Errors.ToString().PadLeft(3, '0'));
                buffer.Append(attack.TotalAttempts.ToString().PadLeft(3, '0'));
                string attackPercentage = attack.AttackPercentage.Length > 6 ? attack.AttackPercentage.Substring(0, 6) : attack.AttackPercentage;
                buffer.Append(attackPercentage.PadLeft(6, ' '));
            }
            else
            {
                buffer.Append('0', 15);
            }
            if (teamPlayer.PlayerSets != null)
            {
                Set set = teamPlayer.PlayerSets;
                buffer.Append(set.Assists.ToString().PadLeft(3, '0'));
                buffer.Append(set.TotalAttempts.ToString().PadLeft(3, '0'));
                string assistPercentage = set.AssistPercentage.Length > 5 ? set.AssistPercentage.Substring(0, 5) : set.AssistPercentage;
                buffer.Append(assistPercentage.PadLeft(5, ' '));
            }
            else
            {
                buffer.Append('0', 11);
            }

            if (teamPlayer.PlayerServes != null)
            {
                Serve serve = teamPlayer.PlayerServes;
                buffer.Append(serve.Aces.ToString().PadLeft(3, '0'));
                buffer.Append(serve.Errors.ToString().PadLeft(3, '0'));
                buffer.Append(serve.TotalAttempts.ToString().PadLeft(3, '0'));
                string servicePercentage = serve.ServicePercentage.Length > 5 ? serve.ServicePercentage.Substring(0, 5) : serve.ServicePercentage;
                buffer.Append(servicePercentage.PadLeft(5, ' '));
            }
            else
            {
                buffer.Append('0', 14);
            }

            if (teamPlayer.PlayerDigs != null)
            {
                Defense defense = teamPlayer.PlayerDigs;
                buffer.Append(defense.Digs.ToString().PadLeft(3, '0'));
            }
            else
            {
                buffer.Append('0', 3);
            }

            if (teamPlayer.PlayerMisc != null)
            {
                Misc misc = teamPlayer.PlayerMisc;
                buffer.Append(misc.BallHandlingErrors.ToString().PadLeft(3, '0'));
            }
            else
            {
                buffer.Append('0', 3);
            }

            if (teamPlayer.PlayerBlocks != null)
            {
                Block block = teamPlayer.PlayerBlocks;
                buffer.Append(block.BlockSolo.ToString().PadLeft(3, '0'));
                buffer.Append(block.BlockAssists.ToString().PadLeft(3, '0'));
                buffer.Append(block.BlockErrors.ToString().PadLeft(3, '0'));
                int totalBlocks = 0;
                int.TryParse(block.TotalBlocks.Split('.')[0], out totalBlocks);

                buffer.Append(totalBlocks.ToString().PadLeft(3, '0'));
            }
            else
            {
                buffer.Append('0', 12);
            }

            // Reception values come from the same Defense object as digs but are written here,
            // after the blocks, to follow the row's field order.
            if (teamPlayer.PlayerDigs != null)
            {
                Defense defense = teamPlayer.PlayerDigs;
                int receptions = 0;
                int.TryParse(defense.TotalAttempts, out receptions);
                int receptionErros = 0;
                int.TryParse(defense.Errors, out receptionErros);

                buffer.Append((receptions - receptionErros).ToString().PadLeft(3, '0'));
                buffer.Append(defense.Errors.ToString().PadLeft(3, '0'));

                string receptionPecentage = defense.ReceptionPercentage.Length > 5 ? defense.ReceptionPercentage.Substring(0, 5) : defense.ReceptionPercentage;
                buffer.Append(receptionPecentage.PadLeft(5, ' '));
            }
            else
            {
                buffer.Append('0', 11);
            }

            // The flag comes from the latest set: 'L' for libero takes precedence over '*' for
            // active; otherwise, or with no sets, it is a space.
            if (teamPlayer.SetInformation.Count() > 0)
            {
                if (teamPlayer.SetInformation.Last().Libero)
                {
                    buffer.Append('L');
                }
                else if (teamPlayer.SetInformation.Last().Active)
                {
                    buffer.Append('*');
                }
                else
                {
                    buffer.Append(' ');
                }
            }
            else
            {
                buffer.Append(' ');
            }

            // Filler
            buffer.Append(getFillerString(2, ' '));
        }
    }
}
