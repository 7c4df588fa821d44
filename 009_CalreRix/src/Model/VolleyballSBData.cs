/*
 * Maps volleyball fields onto the shared record in two blocks. Bytes 6 to 97 hold games won, match
 * score, serve and timeout flags, games one to four, team names, all six home players and guest
 * players one to four. Bytes 102 to 130 hold game five, three single-byte state fields and guest
 * players five and six. Every player uses the same five-byte pattern: a two-character player
 * field, a one-character kills field and a two-character digs field. Each write that changes bytes
 * 0 to 136 can publish OnDataChanged through the inherited InsertSBData.
 */
namespace CalreRix.Model
{
    public class VolleyballSBData : ClockStatusBaseSBData
    {
        /// <summary>
        /// Each games-won byte sits just before that side's score: HomeGamesWon at 6, HomeScore at
        /// 7–8, GuestGamesWon at 9, GuestScore at 10–11.
        /// </summary>
        public string HomeGamesWon
        {
            get { return GetStringFromPositions(6, 6); }
            set { InsertSBData(value, 6, 6); }
        }

        /// <summary>
        /// Two characters wide and left-aligned, so "7" is stored and read back as "7 ".
        /// </summary>
        public string HomeScore
        {
            get { return GetStringFromPositions(7, 8); }
            set { InsertSBData(value, 7, 8); }
        }

        public string GuestGamesWon
        {
            get { return GetStringFromPositions(9, 9); }
            set { InsertSBData(value, 9, 9); }
        }

        public string GuestScore
        {
            get { return GetStringFromPositions(10, 11); }
            set { InsertSBData(value, 10, 11); }
        }

        /// <summary>
        /// Serve and timeout flags are four separate bytes at 12 to 15, and setting one side never
        /// clears the other.
        /// </summary>
        public string HomeServe
        {
            get { return GetStringFromPositions(12, 12); }
            set { InsertSBData(value, 12, 12); }
        }

        public string GuestServe
        {
            get { return GetStringFromPositions(13, 13); }
            set { InsertSBData(value, 13, 13); }
        }

        public string HomeTimeout
        {
            get { return GetStringFromPositions(14, 14); }
            set { InsertSBData(value, 14, 14); }
        }

        public string GuestTimeout
        {
            get { return GetStringFromPositions(15, 15); }
            set { InsertSBData(value, 15, 15); }
        }

        /// <summary>
        /// Games one to four use two characters per side and four bytes per game. Home game n
        /// starts at 16 + 4 × (n − 1) and guest two bytes later, so game 3 is 24–25 and 26–27.
        /// </summary>
        public string HomeScoreGame1
        {
            get { return GetStringFromPositions(16, 17); }
            set { InsertSBData(value, 16, 17); }
        }

        public string GuestScoreGame1
        {
            get { return GetStringFromPositions(18, 19); }
            set { InsertSBData(value, 18, 19); }
        }

        public string HomeScoreGame2
        {
            get { return GetStringFromPositions(20, 21); }
            set { InsertSBData(value, 20, 21); }
        }

        public string GuestScoreGame2
        {
            get { return GetStringFromPositions(22, 23); }
            set { InsertSBData(value, 22, 23); }
        }

        public string HomeScoreGame3
        {
            get { return GetStringFromPositions(24, 25); }
            set { InsertSBData(value, 24, 25); }
        }

        public string GuestScoreGame3
        {
            get { return GetStringFromPositions(26, 27); }
            set { InsertSBData(value, 26, 27); }
        }

        public string HomeScoreGame4
        {
            get { return GetStringFromPositions(28, 29); }
            set { InsertSBData(value, 28, 29); }
        }

        public string GuestScoreGame4
        {
            get { return GetStringFromPositions(30, 31); }
            set { InsertSBData(value, 30, 31); }
        }

        /// <summary>
        /// Team names take eight bytes each at 32–39 and 40–47, so "Tigers" is stored and read back
        /// as "Tigers" plus two spaces.
        /// </summary>
        public string HomeTeamName
        {
            get { return GetStringFromPositions(32, 39); }
            set { InsertSBData(value, 32, 39); }
        }

        public string GuestTeamName
        {
            get { return GetStringFromPositions(40, 47); }
            set { InsertSBData(value, 40, 47); }
        }


        /// <summary>
        /// Home player n starts at 48 + 5 × (n − 1): the player field takes the first two bytes,
        /// kills the third and digs the last two. Player 4 therefore uses 63–64, 65 and 66–67.
        /// </summary>
        public string HomePlayer1
        {
            get { return GetStringFromPositions(48, 49); }
            set { InsertSBData(value, 48, 49); }
        }

        /// <summary>
        /// Kills is one character wide, so a count of "12" is stored as "1".
        /// </summary>
        public string HomePlayer1Kills
        {
            get { return GetStringFromPositions(50, 50); }
            set { InsertSBData(value, 50, 50); }
        }

        public string HomePlayer1Digs
        {
            get { return GetStringFromPositions(51, 52); }
            set { InsertSBData(value, 51, 52); }
        }

        public string HomePlayer2
        {
            get { return GetStringFromPositions(53, 54); }
            set { InsertSBData(value, 53, 54); }
        }

        public string HomePlayer2Kills
        {
            get { return GetStringFromPositions(55, 55); }
            set { InsertSBData(value, 55, 55); }
        }

        public string HomePlayer2Digs
        {
            get { return GetStringFromPositions(56, 57); }
            set { InsertSBData(value, 56, 57); }
        }

        public string HomePlayer3
        {
            get { return GetStringFromPositions(58, 59); }
            set { InsertSBData(value, 58, 59); }
        }

        public string HomePlayer3Kills
        {
            get { return GetStringFromPositions(60, 60); }
            set { InsertSBData(value, 60, 60); }
        }

        public string HomePlayer3Digs
        {
            get { return GetStringFromPositions(61, 62); }
            set { InsertSBData(value, 61, 62); }
        }

        public string HomePlayer4
        {
            get { return GetStringFromPositions(63, 64); }
            set { InsertSBData(value, 63, 64); }
        }

        public string HomePlayer4Kills
        {
            get { return GetStringFromPositions(65, 65); }
            set { InsertSBData(value, 65, 65); }
        }

        public string HomePlayer4Digs
        {
            get { return GetStringFromPositions(66, 67); }
            set { InsertSBData(value, 66, 67); }
        }

        public string HomePlayer5
        {
            get { return GetStringFromPositions(68, 69); }
            set { InsertSBData(value, 68, 69); }
        }

        public string HomePlayer5Kills
        {
            get { return GetStringFromPositions(70, 70); }
            set { InsertSBData(value, 70, 70); }
        }

        public string HomePlayer5Digs
        {
            get { return GetStringFromPositions(71, 72); }
            set { InsertSBData(value, 71, 72); }
        }

        public string HomePlayer6
        {
            get { return GetStringFromPositions(73, 74); }
            set { InsertSBData(value, 73, 74); }
        }

        public string HomePlayer6Kills
        {
            get { return GetStringFromPositions(75, 75); }
            set { InsertSBData(value, 75, 75); }
        }

        public string HomePlayer6Digs
        {
            get { return GetStringFromPositions(76, 77); }
            set { InsertSBData(value, 76, 77); }
        }

        /// <summary>
        /// Guest players one to four continue the five-byte pattern from 78, with guest player n at
        /// 78 + 5 × (n − 1), ending with GuestPlayer4Digs at 96–97.
        /// </summary>
        public string GuestPlayer1
        {
            get { return GetStringFromPositions(78, 79); }
            set { InsertSBData(value, 78, 79); }
        }

        public string GuestPlayer1Kills
        {
            get { return GetStringFromPositions(80, 80); }
            set { InsertSBData(value, 80, 80); }
        }

        public string GuestPlayer1Digs
        {
            get { return GetStringFromPositions(81, 82); }
            set { InsertSBData(value, 81, 82); }
        }

        public string GuestPlayer2
        {
            get { return GetStringFromPositions(83, 84); }
            set { InsertSBData(value, 83, 84); }
        }

        public string GuestPlayer2Kills
        {
            get { return GetStringFromPositions(85, 85); }
            set { InsertSBData(value, 85, 85); }
        }

        public string GuestPlayer2Digs
        {
            get { return GetStringFromPositions(86, 87); }
            set { InsertSBData(value, 86, 87); }
        }

        public string GuestPlayer3
        {
            get { return GetStringFromPositions(88, 89); }
            set { InsertSBData(value, 88, 89); }
        }

        public string GuestPlayer3Kills
        {
            get { return GetStringFromPositions(90, 90); }
            set { InsertSBData(value, 90, 90); }
        }

        public string GuestPlayer3Digs
        {
            get { return GetStringFromPositions(91, 92); }
            set { InsertSBData(value, 91, 92); }
        }

        public string GuestPlayer4
        {
            get { return GetStringFromPositions(93, 94); }
            set { InsertSBData(value, 93, 94); }
        }

        public string GuestPlayer4Kills
        {
            get { return GetStringFromPositions(95, 95); }
            set { InsertSBData(value, 95, 95); }
        }

        public string GuestPlayer4Digs
        {
            get { return GetStringFromPositions(96, 97); }
            set { InsertSBData(value, 96, 97); }
        }

        /// <summary>
        /// Game five is not next to games one to four. Its scores sit at 102–103 and 104–105, after
        /// the first guest-player block.
        /// </summary>
        public string HomeScoreGame5
        {
            get { return GetStringFromPositions(102, 103); }
            set { InsertSBData(value, 102, 103); }
        }

        public string GuestScoreGame5
        {
            get { return GetStringFromPositions(104, 105); }
            set { InsertSBData(value, 104, 105); }
        }

        /// <summary>
        /// IsSet3 at 106, Set at 119 and Game at 120 are one byte each, so only single-character
        /// values fit.
        /// </summary>
        public string IsSet3
        {
            get { return GetStringFromPositions(106, 106); }
            set { InsertSBData(value, 106, 106); }
        }

        public string Set
        {
            get { return GetStringFromPositions(119, 119); }
            set { InsertSBData(value, 119, 119); }
        }

        public string Game
        {
            get { return GetStringFromPositions(120, 120); }
            set { InsertSBData(value, 120, 120); }
        }

        /// <summary>
        /// Guest players five and six resume the five-byte pattern at 121 and 126, with guest
        /// player n at 121 + 5 × (n − 5).
        /// </summary>
        public string GuestPlayer5
        {
            get { return GetStringFromPositions(121, 122); }
            set { InsertSBData(value, 121, 122); }
        }

        public string GuestPlayer5Kills
        {
            get { return GetStringFromPositions(123, 123); }
            set { InsertSBData(value, 123, 123); }
        }

        public string GuestPlayer5Digs
        {
            get { return GetStringFromPositions(124, 125); }
            set { InsertSBData(value, 124, 125); }
        }

        public string GuestPlayer6
        {
            get { return GetStringFromPositions(126, 127); }
            set { InsertSBData(value, 126, 127); }
        }

        public string GuestPlayer6Kills
        {
            get { return GetStringFromPositions(128, 128); }
            set { InsertSBData(value, 128, 128); }
        }

        /// <summary>
        /// Ends at 130, the byte just below InboundChannelNumber at 131 in SBData.
        /// </summary>
        public string GuestPlayer6Digs
        {
            get { return GetStringFromPositions(129, 130); }
            set { InsertSBData(value, 129, 130); }
        }
    }
}
