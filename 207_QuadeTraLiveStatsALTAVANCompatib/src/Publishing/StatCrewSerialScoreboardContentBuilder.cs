/*
 * Encodes a Game as one ASCII fixed-width scoreboard frame: a 16-character header that starts with
 * STX, a context record, then team-total, per-game attack and player records, and a single ETX.
 * BuildOutputContent collects the frame in a MemoryStream through WriteGameToStream, which calls
 * the string builders in the fixed order the layout depends on. Teams are walked three separate
 * times, so all team-total records come before any attack record and all attack records before any
 * player record. Each field is cut or padded to a fixed width and missing stats become zeros of
 * the same width, so record lengths stay constant while values fit.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using QuadeTra.LiveStats.ALTAVAN.Compatibility.Volleyball.Publishing.DataContracts;

namespace QuadeTra.LiveStats.ALTAVAN.Compatibility.Volleyball.Publishing
{
    public class StatCrewSerialScoreboardContentBuilder: IOutputContentBuilder
    {

        #region Constants

        /// <summary>
        /// STX is the first character of the header record and ETX is the only character of the
        /// trailer record.
        /// </summary>
        private const char STX = (char)2;
        private const char ETX = (char)3;

        /// <summary>
        /// For two teams whose fields fit their widths, the records sum to 16 + 104 + 2×96 + 2×76 +
        /// 2×1152 + 1 = 2769 characters, the same as this value.
        /// </summary>
        private const int SB_DATA_BLOCK_SIZE = 2769;

        #endregion

        /*About the feed: 
         * part I:
         *  - strings are left aligned, padded to the right with a space.
         *  - integers are right aligned, padded to the left with 0.
         * */
        public byte[] BuildOutputContent(Game game) 
        {
            using (var stream = new MemoryStream())
            {
                WriteGameToStream(game, stream);
                // ToArray copies only the bytes written, not the stream's spare capacity.
                return stream.ToArray();
            }
        }

        private static void WriteGameToStream(Game game, Stream stream) 
        {
            // Every record is encoded into this one reused buffer, so each must encode to at most
            // 1500 bytes; the largest, a team's player record, is 12 × 96 = 1152 when fields fit.
            const int maxBlockLength = 1500;
            var buffer = new byte[maxBlockLength];
            var writtenBytes = 0;
            // ASCII uses one byte per character and turns non-ASCII characters into '?', so the
            // byte count written equals the record's string length.
            void WriteRecord(string record) 
            {
                var recordLength = Encoding.ASCII.GetBytes(record, 0, record.Length, buffer, 0);
                stream.Write(buffer, 0, recordLength);
                writtenBytes += recordLength;
            }
            WriteRecord(GetHeaderBlock());
            WriteRecord(GetContextBlock(game));
            // Read once, so every team-total record carries the same game number.
            var currentGame = game.Status.Game;
            // Team order here must match the two loops below, since each team's attack and player
            // records are matched to its total record by position.
            foreach (var team in game.Teams)
            {
                WriteRecord(GetTeamTotalStatsBlock(team, currentGame));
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
        /// Builds 2 + 8 + 8 + 20 + 20 + 3 + 15 + 3 + 15 + 10 = 104 characters when values fit; it
        /// indexes Teams[0] and Teams[1], so a game needs at least two teams.
        /// </summary>
        private static string GetContextBlock(Game game) {
               var sb = new StringBuilder(SB_DATA_BLOCK_SIZE);
            // Zero-padded to two digits, e.g. game 3 gives "03"; a three-digit value would widen
            // the record.
            sb.Append(game.Status.Game.ToString().PadLeft(2, '0'));

            // IDs are cut to eight characters or right-padded with spaces, e.g. "ABCDEFGHIJ" gives
            // "ABCDEFGH" and "AB" gives "AB" plus six spaces.
            var tmH = game.Teams[0].TeamId.Length > 8 ? game.Teams[0].TeamId.Substring(0, 8) : game.Teams[0].TeamId;
            tmH = tmH.Length < 8 ? tmH.PadRight(8, ' ') : tmH;
            sb.Append(tmH);

            // BUILD VISTOR TEAM ID
            var tmV = game.Teams[1].TeamId.Length > 8 ? game.Teams[1].TeamId.Substring(0, 8) : game.Teams[1].TeamId;
            tmV = tmV.Length < 8 ? tmV.PadRight(8, ' ') : tmV;
            sb.Append(tmV);

            // Names follow the same cut-or-pad rule at twenty characters.
            var tmHN = game.Teams[0].Name.Length > 20 ? game.Teams[0].Name.Substring(0, 20) : game.Teams[0].Name;
            tmHN = tmHN.Length < 20 ? tmHN.PadRight(20, ' ') : tmHN;
            sb.Append(tmHN);

            // BUILD VISTOR TEAM NAME
            var tmVN = game.Teams[1].Name.Length > 20 ? game.Teams[1].Name.Substring(0, 20) : game.Teams[1].Name;
            tmVN = tmVN.Length < 20 ? tmVN.PadRight(20, ' ') : tmVN;
            sb.Append(tmVN);

            //BUILD VISITOR
            sb.Append(game.Status.VisitorScore.ToString().PadLeft(3, '0'));

            // Five three-digit line-score slots follow the score; played games fill them in order
            // and the rest become "000", e.g. points 25, 20, 15 give "025020015000000".
            var max = 5;
            if (game.Teams[0].LineScore != null) {
                foreach (var gq in game.Teams[0].LineScore.LineGame)
                {
                    sb.Append(gq.Points.ToString().PadLeft(3, '0'));
                }
                // With more than five LineGame entries max goes negative, the zero loop is skipped
                // and the record grows by three characters for each extra game.
                max -= game.Teams[0].LineScore.LineGame.Count();
            }
            while (max-- > 0)
            {
                sb.Append("000"); 
            }

            //BUILD HOME
            sb.Append(game.Status.HomeScore.ToString().PadLeft(3,'0'));
            
            // Same five-slot rule for Teams[1]'s line score, placed after HomeScore.
            max = 5;
            if (game.Teams[1].LineScore != null) {
                foreach (var gq in game.Teams[1].LineScore.LineGame)
                {
                    sb.Append(gq.Points.ToString().PadLeft(3, '0'));
                }
                max -= game.Teams[1].LineScore.LineGame.Count();

            }
            while (max-- > 0) 
            {
                sb.Append("000");
            }
            // Ten trailing spaces close the context record.
            sb.Append(getFillerString(10, ' '));
            
            return sb.ToString();
        }
        
        /// <summary>
        /// Header layout is STX, three NUL characters, the two four-digit literals and four NUL
        /// characters, 16 in all; ASCII encodes each NUL as a zero byte.
        /// </summary>
        private static string GetHeaderBlock()
        {
            var sb = new StringBuilder(16);
            sb.Append(STX);
            sb.Append(getFillerString(3, '\0'));
            const string recordFormatVersion = "0001";
            sb.Append(recordFormatVersion);
            // This literal is not computed from the records that follow; it equals
            // SB_DATA_BLOCK_SIZE minus the 16-character header.
            const string recordLength = "2753";
            sb.Append(recordLength);
            sb.Append(getFillerString(4, '\0'));
            return sb.ToString();
        }
        


        private static string GetTrailerBlock()
        {
            var sb = new StringBuilder(1);
            sb.Append(ETX);
            return sb.ToString();
        }

        /// <summary>
        /// Returns size copies of value; a size of zero or less returns an empty string.
        /// </summary>
        private static string getFillerString(int size, char value) {
            var sb = new StringBuilder(size);
            while (size-- > 0) {
                sb.Append(value);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Yields 96 characters when every field fits its width.
        /// </summary>
        private static string GetTeamTotalStatsBlock(Team team, int currentGame)
        {
            var sb = new StringBuilder(96);
            AppendTeamTotalStatistics(sb, team, currentGame); // stats
            return sb.ToString();
        }

        /// <summary>
        /// Each game takes 15 characters (kills, errors and attempts at three digits, percentage at
        /// six), so five slots plus one space make 76.
        /// </summary>
        private static string GetTeamAttacksByGame(Team team)
        {
            var sb = new StringBuilder(76);
            var maxGames = 5;

            if (team.AttackbByGame != null) {
                foreach (var ag in team.AttackbByGame.AttackGame)
                {
                    sb.Append(ag.Kills.ToString().PadLeft(3, '0'));
                    sb.Append(ag.Errors.ToString().PadLeft(3, '0'));
                    sb.Append(ag.TotalAttack.ToString().PadLeft(3, '0'));
                    // HittingPercentage is already a string; it is padded with spaces but never
                    // cut, so ".250" becomes "  .250" while a longer value widens the slot.
                    sb.Append(ag.HittingPercentage.ToString().PadLeft(6, ' '));
                    
                }
                // Count() walks the array again; with more than five games maxGames goes negative
                // and no zero slots are added.
                maxGames -= team.AttackbByGame.AttackGame.Count();
            }
            
            // Each game missing from the five slots becomes fifteen zeros, e.g. three games played
            // leave two 15-zero slots.
            while (maxGames-- > 0) {
                sb.Append('0',15);
            }
            sb.Append(' ');
            return sb.ToString();
        }

        /// <summary>
        /// Always emits exactly twelve player slots of 96 characters each when fields fit, filling
        /// unused slots with blank rows.
        /// </summary>
        private static string GetTeamPlayersStats(Team team)
        {
            var sb = new StringBuilder(384 * 3);
            var playersLeft = 12;
            // Sorting by length first makes digit strings sort numerically, e.g. "10", "2", "7"
            // become "2", "7", "10".
            var numericSortedPlayers = team.Players.OrderBy(x => x.Number.Length).ThenBy(x => x.Number).ToList();

            //Checking if there is any player in the team that has participated in the game
            var isTeamRecordViable = true;
            // The flag stays true only when no player has a non-empty SetInformation, i.e. nobody
            // has any set entries yet.
            foreach (var tp in numericSortedPlayers)
            {
                if (tp.SetInformation != null) {
                    if (tp.SetInformation.Count() > 0) { 
                        isTeamRecordViable = false;
                    }
                }
            }

            // In this branch every SetInformation is null or empty, so the players with an empty
            // list are written in sorted order until twelve slots are used.
            if (isTeamRecordViable) //Building player record when there is no actual data in the team to be used
            {
                foreach (var tp in numericSortedPlayers)
                {
                    if (playersLeft == 0)
                    {
                        break;
                    }
                    if (tp.SetInformation != null)
                    {
                        sb.Append(GetPlayerStatsBlock(team, tp));
                        playersLeft--;
                    }   
                }
            }
            else { //Willl display all the players in the team using the criteria since the team as some players who are valid

                // Tracking Pno stops a player from being written twice across the three passes
                // below, which fill the slots in priority order.
                var playersIncludedList = new List<int>();
                //Showing all the active players in the team
                foreach (var tp in numericSortedPlayers)
                {
                    if (playersLeft == 0)
                    {
                        break;
                    } 
                    else if (!playersIncludedList.Contains(tp.Pno)) {
                    
                        if (tp.SetInformation != null)
                        {
                            // First pass takes players whose latest set entry marks them Active.
                            if (tp.SetInformation.Count() > 0 && tp.SetInformation.Last().Active)
                            {
                                sb.Append(GetPlayerStatsBlock(team, tp));
                                playersIncludedList.Add(tp.Pno);
                                playersLeft--;
                            }
                        }
                    }
                        
                }
                //showing the other players who have participated in the game
                foreach (var tp in numericSortedPlayers)
                {
                    if (playersLeft == 0)
                    {
                        break;
                    } else if (!playersIncludedList.Contains(tp.Pno)) { 
                        if (tp.SetInformation != null)
                        {
                            // Second pass adds players with at least one set entry where HasPlayed
                            // is true.
                            if (tp.SetInformation.Where(x => x.HasPlayed).Count() > 0)
                            {
                                sb.Append(GetPlayerStatsBlock(team, tp));
                                playersIncludedList.Add(tp.Pno);
                                playersLeft--;
                            }
                        }
                    }
                }
                //showing the rest of the players in the roster who have not participated in the game
                foreach (var tp in numericSortedPlayers)
                {
                    {
                        if (playersLeft == 0)
                        {
                            break;
                        } else if (!playersIncludedList.Contains(tp.Pno)) { 
                        
                            // Last pass fills remaining slots with any other player whose
                            // SetInformation is not null; players with null SetInformation are
                            // never written, as AppendPlayerTotalStatistics reads it without a
                            // check.
                            if (tp.SetInformation != null)
                            {
                                    sb.Append(GetPlayerStatsBlock(team, tp));
                                    playersIncludedList.Add(tp.Pno);
                                    playersLeft--;
                            }
                        }
                    }
                }
            }

            //We append blanks when the number of players doesn't allow to fulfill all requirements
            while (playersLeft-- > 0)
			{
                // A blank slot mirrors the player layout: 22 spaces for name and number, 11 zeros
                // for sets played, kills, errors and attempts, then ".000" in each percentage
                // field, 24 zeros for digs through reception errors, and three spaces for the flag
                // and filler, 96 in all.
                sb.Append(' ',22);
                sb.Append('0',11);
                sb.Append(".000".PadLeft(6, ' '));
                sb.Append('0',6);
                sb.Append(".000".PadLeft(5, ' '));
                sb.Append('0',9);
                sb.Append(".000".PadLeft(5, ' '));
                sb.Append('0',24);
                sb.Append(".000".PadLeft(5, ' '));
                sb.Append(' ',3);
            }
            return sb.ToString();
        }

        private static string GetPlayerStatsBlock(Team team, Player player)
        {
            var sb = new StringBuilder(96);
            AppendPlayerTotalStatistics(sb, player);
            return sb.ToString();
        }
        
        
        
        /// <summary>
        /// Layout is a twenty-character name, two spaces, the two-digit game, 70 stat characters
        /// and two spaces, 96 in all; when Totals is set, each of its sub-objects is read without a
        /// null check.
        /// </summary>
        private static void AppendTeamTotalStatistics(StringBuilder record, Team team, int currentGame)
        {
            var teamName = team.Name.Length > 20 ? team.Name.Substring(0, 20) : team.Name;
            teamName = teamName.Length < 20 ? teamName.PadRight(20, ' ') : teamName;
            record.Append(teamName);
            record.Append(getFillerString(2,' '));
            record.Append(currentGame.ToString().PadLeft(2, '0'));

            if (team.Totals != null)
            {
                var totals = team.Totals;
                record.Append(totals.TotalAttacks.Kills.ToString().PadLeft(3, '0'));
                record.Append(totals.TotalAttacks.Errors.ToString().PadLeft(3, '0'));
                record.Append(totals.TotalAttacks.TotalAttempts.ToString().PadLeft(3, '0'));
                // Percentages are cut to the field width and then left-padded with spaces, e.g.
                // "0.31234" gives "0.3123" and ".312" gives "  .312".
                var attackPerc = totals.TotalAttacks.AttackPercentage.Length > 6 ? totals.TotalAttacks.AttackPercentage.Substring(0, 6) : totals.TotalAttacks.AttackPercentage;
                record.Append(attackPerc.PadLeft(6, ' '));
                
                record.Append(totals.TotalSets.Assists.ToString().PadLeft(3, '0'));
                record.Append(totals.TotalSets.TotalAttempts.ToString().PadLeft(3, '0'));
                var SetPerc = totals.TotalSets.AssistPercentage.Length > 5 ? totals.TotalSets.AssistPercentage.Substring(0, 5) : totals.TotalSets.AssistPercentage;
                record.Append(SetPerc.PadLeft(5, ' '));
                
                record.Append(totals.TotalServes.Aces.ToString().PadLeft(3, '0'));
                record.Append(totals.TotalServes.Errors.ToString().PadLeft(3, '0'));
                record.Append(totals.TotalServes.TotalAttempts.ToString().PadLeft(3, '0'));
                var SrvPerc = totals.TotalServes.ServicePercentage.Length > 5 ? totals.TotalServes.ServicePercentage.Substring(0, 5) : totals.TotalServes.ServicePercentage;
                record.Append(SrvPerc.PadLeft(5, ' '));
                
                record.Append(totals.TotalDigs.Digs.ToString().PadLeft(3, '0'));

                record.Append(totals.TotalMisc.BallHandlingErrors.ToString().PadLeft(3, '0'));
                
                record.Append(totals.TotalBlocks.BlockSolo.ToString().PadLeft(3, '0'));
                record.Append(totals.TotalBlocks.BlockAssists.ToString().PadLeft(3, '0'));
                record.Append(totals.TotalBlocks.BlockErrors.ToString().PadLeft(3, '0'));
                var blc = 0;
                // Only the part before the first '.' is parsed, e.g. "4.5" gives "004"; a value
                // that fails to parse writes 0, since TryParse sets its output to 0 on failure.
                int.TryParse(totals.TotalBlocks.TotalBlocks.Split('.')[0],out blc);
                record.Append(blc.ToString().PadLeft(3, '0'));

                // Successful receptions are attempts minus errors, e.g. "20" and "3" give "017"; a
                // part that fails to parse counts as 0.
                var rcv = 0;
                int.TryParse(totals.TotalDigs.TotalAttempts, out rcv);
                var rerrors = 0;
                int.TryParse(totals.TotalDigs.Errors, out rerrors);
                record.Append((rcv - rerrors).ToString().PadLeft(3, '0'));
                // Errors are written as the raw string, not the parsed value.
                record.Append(totals.TotalDigs.Errors.ToString().PadLeft(3, '0'));
                var recPerc = totals.TotalDigs.ReceptionPercentage.Length > 5 ? totals.TotalDigs.ReceptionPercentage.Substring(0, 5) : totals.TotalDigs.ReceptionPercentage;
                record.Append(recPerc.PadLeft(5, ' '));
                record.Append(getFillerString(1, ' '));
            }
            else 
            {
                // The 70 zeros match 15 + 11 + 14 + 3 + 3 + 12 + 11 + 1, the stat fields plus the
                // one-space filler of the branch above.
                record.Append('0', 70);
            }
            record.Append(getFillerString(2, ' '));
            
        }

        /// <summary>
        /// Writes one 96-character player slot when fields fit; each missing stat group is replaced
        /// by zeros of exactly its own width so later fields stay aligned.
        /// </summary>
        private static void AppendPlayerTotalStatistics(StringBuilder record, Player teamPlayer)
        {
            var name = teamPlayer.Name.Length > 20 ? teamPlayer.Name.Substring(0, 20) : teamPlayer.Name;
            name = name.Length < 20 ? name.PadRight(20, ' ') : name;
            record.Append(name);
            // The jersey Number string is zero-padded to two characters, e.g. "7" gives "07"; it
            // is never cut.
            record.Append(teamPlayer.Number.ToString().PadLeft(2, '0'));
            // The sets-played field counts the SetInformation entries marked HasPlayed.
            record.Append(teamPlayer.SetInformation.Where(x => x.HasPlayed).Count().ToString().PadLeft(2, '0'));

            if (teamPlayer.PlayerAttacks != null)
            {
                var attacks = teamPlayer.PlayerAttacks;
                record.Append(attacks.Kills.ToString().PadLeft(3, '0'));
                record.Append(attacks.Errors.ToString().PadLeft(3, '0'));
                record.Append(attacks.TotalAttempts.ToString().PadLeft(3, '0'));
                var attackPerc = attacks.AttackPercentage.Length > 6 ? attacks.AttackPercentage.Substring(0, 6) : attacks.AttackPercentage;
                record.Append(attackPerc.PadLeft(6, ' '));
                
            }
            else {
                record.Append('0', 15); //Kill, Err, Attempt, PCT
            }
            
            if (teamPlayer.PlayerSets != null)
            {
                var sets = teamPlayer.PlayerSets;
                record.Append(sets.Assists.ToString().PadLeft(3, '0'));
                record.Append(sets.TotalAttempts.ToString().PadLeft(3, '0'));
                var assistPerc = sets.AssistPercentage.Length > 5 ? sets.AssistPercentage.Substring(0, 5) : sets.AssistPercentage;
                record.Append(assistPerc.PadLeft(5, ' '));
            }
            else {
                record.Append('0', 11); //Assist, Attempt, PCT
            }

            
            if (teamPlayer.PlayerServes != null) {
                var serves = teamPlayer.PlayerServes;
                record.Append(serves.Aces.ToString().PadLeft(3, '0'));
                record.Append(serves.Errors.ToString().PadLeft(3, '0'));
                record.Append(serves.TotalAttempts.ToString().PadLeft(3, '0'));
                var servePerc = serves.ServicePercentage.Length > 5 ? serves.ServicePercentage.Substring(0, 5) : serves.ServicePercentage;
                record.Append(servePerc.PadLeft(5, ' '));
            }
            else
            {
                record.Append('0', 14); //Ace, Err, Attempt, PCT
            }
            
            // PlayerDigs is read in two places: the dig count goes here, while its reception
            // fields come after the block fields below, as the layout orders them.
            if (teamPlayer.PlayerDigs != null)
            {
                var dns = teamPlayer.PlayerDigs;
                record.Append(dns.Digs.ToString().PadLeft(3, '0'));
                
            }
            else {
                record.Append('0', 3); //Digs
            }

            if (teamPlayer.PlayerMisc != null)
            {
                var misc = teamPlayer.PlayerMisc;
                record.Append(misc.BallHandlingErrors.ToString().PadLeft(3, '0'));
            } 
            else {
                record.Append('0', 3); //Hndling Err
            }

            if (teamPlayer.PlayerBlocks != null)
            {
                var blk = teamPlayer.PlayerBlocks;
                record.Append(blk.BlockSolo.ToString().PadLeft(3, '0'));
                record.Append(blk.BlockAssists.ToString().PadLeft(3, '0'));
                record.Append(blk.BlockErrors.ToString().PadLeft(3, '0'));
                var blks = 0;
                // As in the team totals, only the integer part of TotalBlocks is kept and a failed
                // parse writes 000.
                int.TryParse(blk.TotalBlocks.Split('.')[0], out blks);
                record.Append(blks.ToString().PadLeft(3, '0'));
            }
            else
            {
                record.Append('0', 3); //BS
                record.Append('0', 3); //BA
                record.Append('0', 3); //BE
                record.Append('0', 3); //TS
            }
            
            if (teamPlayer.PlayerDigs != null)
            {
                var dgs = teamPlayer.PlayerDigs;
                var att = 0;
                int.TryParse(dgs.TotalAttempts, out att);
                var err = 0;
                int.TryParse(dgs.Errors, out err);
                // Successful receptions are attempts minus errors, e.g. 12 and 2 give "010".
                record.Append(((att - err)).ToString().PadLeft(3, '0')); //Suc
                record.Append(dgs.Errors.ToString().PadLeft(3, '0')); //Err

                var repct = dgs.ReceptionPercentage.Length > 5 ? dgs.ReceptionPercentage.Substring(0, 5) : dgs.ReceptionPercentage;
                record.Append(repct.PadLeft(5, ' '));//PCT
                
            }
            else {
                record.Append('0', 11); //Suc, Err, PCT
            }
            // The one-character status comes from the latest set entry: 'L' is checked before
            // Active, so an active libero shows 'L', an active non-libero '*', and anyone else a
            // space.
            if (teamPlayer.SetInformation.Count() > 0)
            {
                if (teamPlayer.SetInformation.Last().Libero)
                {
                    record.Append('L');
                } else if (teamPlayer.SetInformation.Last().Active)
                {
                    record.Append('*');
                }
                else record.Append(' ');
            }
            else {
                record.Append(' ');
            }
            // Two trailing spaces bring the slot to 96 characters.
            record.Append(getFillerString(2, ' '));
        }
    }
}
