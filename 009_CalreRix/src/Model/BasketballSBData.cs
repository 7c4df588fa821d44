using System;

namespace CalreRix.Model
{
    /// <summary>
    /// Basketball fields at fixed offsets, with start and end both inclusive. SBDataStartStopSignal
    /// reads the main clock from 2-5, and fields here start at 6. Guest players 4 and 5 lie past
    /// the clock status bytes at 116-118, so a frame needs at least 131 characters to hold
    /// GuestPlayer5Points at 129-130.
    /// </summary>
    public class BasketballSBData : ClockStatusBaseSBData
    {
        /// <summary>
        /// Home double bonus to 0/1 scale
        /// ex 0
        /// </summary>
        public String HomeDoublesBonus
        {
            get => GetStringFromPositions(6, 6);
            set => InsertSBData(value, 6, 6);
        }
        /// <summary>
        /// Guest double bonus to 0/1 scale
        /// ex 0
        /// </summary>
        public String GuestDoubleBonus
        {
            get => GetStringFromPositions(7, 7);
            set => InsertSBData(value, 7, 7);
        }
        /// <summary>
        /// Shot clock (0~24 scale)
        /// ex 24
        /// </summary>
        public String ShotClock
        {
            // SBDataStartStopSignal reads these same two characters as the play clock, so writing
            // here also changes the play clock it tracks.
            get => GetStringFromPositions(8, 9);
            set => InsertSBData(value, 8, 9);
        }
        /// <summary>
        /// Home Score to 000-999 scale
        /// ex 025
        /// </summary>
        public String HomeScore
        {
            // Three characters each, home at 10-12 before guest at 13-15. A score of 25 is written
            // "025".
            get => GetStringFromPositions(10, 12);
            set => InsertSBData(value, 10, 12);
        }
        /// <summary>
        /// Guest Score to 000-999 scale
        /// ex 077
        /// </summary>
        public String GuestScore
        {
            get => GetStringFromPositions(13, 15);
            set => InsertSBData(value, 13, 15);
        }
        /// <summary>
        /// Home possesion to 0/1 scale
        /// ex 0
        /// </summary>
        public String HomePossession
        {
            // Possession flags take one character each, home at 16 and guest at 17.
            get => GetStringFromPositions(16, 16);
            set => InsertSBData(value, 16, 16);
        }
        /// <summary>
        /// Guest possesion to 0/1 scale
        /// ex 0
        /// </summary>
        public String GuestPossession
        {
            get => GetStringFromPositions(17, 17);
            set => InsertSBData(value, 17, 17);
        }
        /// <summary>
        /// Home timeouts to 0-9 scale
        /// ex 1
        /// </summary>
        public String HomeTimeouts
        {
            get => GetStringFromPositions(18, 18);
            set => InsertSBData(value, 18, 18);
        }
        /// <summary>
        /// Guest timeouts to 0-9 scale
        /// ex 1
        /// </summary>
        public String GuestTimeouts
        {
            get => GetStringFromPositions(19, 19);
            set => InsertSBData(value, 19, 19);
        }
        /// <summary>
        /// Home bonus 0/1 scale
        /// ex 0
        /// </summary>
        public String HomeBonus
        {
            get => GetStringFromPositions(20, 20);
            set => InsertSBData(value, 20, 20);
        }
        /// <summary>
        /// Guest bonus 0/1 scale
        /// ex 0
        /// </summary>
        public String GuestBonus
        {
            get => GetStringFromPositions(21, 21);
            set => InsertSBData(value, 21, 21);
        }
        /// <summary>
        /// Home Fouls to 00-99 scale
        /// ex 03
        /// </summary>
        public String HomeFouls
        {
            // Team fouls take two characters per side. FoulPlayer at 26-27 and
            // FoulPlayerNumberOfFouls at 28 follow as one three-character group.
            get => GetStringFromPositions(22, 23);
            set => InsertSBData(value, 22, 23);
        }
        /// <summary>
        /// Guest Fouls to 00-99 scale
        /// ex 05
        /// </summary>
        public String GuestFouls
        {
            get => GetStringFromPositions(24, 25);
            set => InsertSBData(value, 24, 25);
        }
        /// <summary>
        /// Foul Player to 00-20
        /// ex 02
        /// </summary>
        public String FoulPlayer
        {
            get => GetStringFromPositions(26, 27);
            set => InsertSBData(value, 26, 27);
        }
        /// <summary>
        /// Foul Player # of fouls 0-7 scale
        /// ex 2
        /// </summary>
        public String FoulPlayerNumberOfFouls
        {
            get => GetStringFromPositions(28, 28);
            set => InsertSBData(value, 28, 28);
        }
        /// <summary>
        /// Period to 0-9 scale
        /// ex 2
        /// </summary>
        public String Period
        {
            // One character, so a period above 9 doesn't fit.
            get => GetStringFromPositions(29, 29);
            set => InsertSBData(value, 29, 29);
        }
        /// <summary>
        /// Horn : 0 = off, 1 = on
        /// </summary>
        public String Horn
        {
            get => GetStringFromPositions(30, 30);
            set => InsertSBData(value, 30, 30);
        }
        /// <summary>
        /// Home team name: (8 chars) to fill space
        /// ex HOME    
        /// </summary>
        public String HomeTeamName
        {
            // Home comes before guest here (31-38, then 39-46), the reverse of BaseballSBData.
            // Both names are eight characters padded with spaces.
            get => GetStringFromPositions(31, 38);
            set => InsertSBData(value, 31, 38);
        }
        /// <summary>
        /// Guest team name : (8 chars) to fill space
        /// ex VISITORS
        /// </summary>
        public String GuestTeamName
        {
            get => GetStringFromPositions(39, 46);
            set => InsertSBData(value, 39, 46);
        }
        /// <summary>
        /// Home Player 1 to 00-20 scale
        /// ex 07
        /// </summary>
        public String HomePlayer1
        {
            // Each player block is five characters: number (2), fouls (1), points (2). Home player
            // 1 uses 47-51 and player 2 uses 52-56.
            get => GetStringFromPositions(47, 48);
            set => InsertSBData(value, 47, 48);
        }
        /// <summary>
        /// Foul count for home player 1, one character at 49.
        /// </summary>
        public String HomePlayer1FoulNumber
        {
            get => GetStringFromPositions(49, 49);
            set => InsertSBData(value, 49, 49);
        }
        /// <summary>
        /// Home player 1 points to 00-99 scale
        /// ex 15
        /// </summary>
        public String HomePlayer1Points
        {
            get => GetStringFromPositions(50, 51);
            set => InsertSBData(value, 50, 51);
        }
        /// <summary>
        /// Home Player 2 to 00-20 scale
        /// ex 23
        /// </summary>
        public String HomePlayer2
        {
            get => GetStringFromPositions(52, 53);
            set => InsertSBData(value, 52, 53);
        }
        public String HomePlayer2FoulNumber
        {
            get => GetStringFromPositions(54, 54);
            set => InsertSBData(value, 54, 54);
        }
        /// <summary>
        /// Home player 2 points to 00-99 scale
        /// ex 05
        /// </summary>
        public String HomePlayer2Points
        {
            get => GetStringFromPositions(55, 56);
            set => InsertSBData(value, 55, 56);
        }
        /// <summary>
        /// Home full timeouts to 00-99 scale
        /// ex 0
        /// </summary>
        public String HomeFullTimeouts
        {
            // Only one character, offset 60, is mapped, so counts above 9 don't fit. Offsets
            // 57-59, 61, 63 and 65 are not mapped.
            get => GetStringFromPositions(60, 60);
            set => InsertSBData(value, 60, 60);
        }
        /// <summary>
        /// Home partial timeouts to 00-99 scale
        /// ex 1
        /// </summary>
        public String HomePartialTimeouts
        {
            get => GetStringFromPositions(62, 62);
            set => InsertSBData(value, 62, 62);
        }
        /// <summary>
        /// Guest full timeouts to 00-99 scale
        /// ex 0
        /// </summary>
        public String GuestFullTimeouts
        {
            get => GetStringFromPositions(64, 64);
            set => InsertSBData(value, 64, 64);
        }
        /// <summary>
        /// Guest partials timeouts to 00-99 scale
        /// ex 1
        /// </summary>
        public String GuestPartialTimeouts
        {
            get => GetStringFromPositions(66, 66);
            set => InsertSBData(value, 66, 66);
        }
        /// <summary>
        /// Home player 3 to 00-20 scale
        /// ex 34
        /// </summary>
        public String HomePlayer3
        {
            // Home players 3-5 resume after the timeout slots in the same five-character layout:
            // 67-71, 72-76 and 77-81.
            get => GetStringFromPositions(67, 68);
            set => InsertSBData(value, 67, 68);
        }
        public String HomePlayer3FoulNumber
        {
            get => GetStringFromPositions(69, 69);
            set => InsertSBData(value, 69, 69);
        }
        /// <summary>
        /// Home player 3 points to 00-99 scale
        /// ex 10
        /// </summary>
        public String HomePlayer3Points
        {
            get => GetStringFromPositions(70, 71);
            set => InsertSBData(value, 70, 71);
        }
        /// <summary>
        /// Home Player 4 to 00-20 scale
        /// ex 34
        /// </summary>
        public String HomePlayer4
        {
            get => GetStringFromPositions(72, 73);
            set => InsertSBData(value, 72, 73);
        }
        public String HomePlayer4FoulNumber
        {
            get => GetStringFromPositions(74, 74);
            set => InsertSBData(value, 74, 74);
        }
        /// <summary>
        /// Home player 4 points to 00-99 scale
        /// ex 10
        /// </summary>
        public String HomePlayer4Points
        {
            get => GetStringFromPositions(75, 76);
            set => InsertSBData(value, 75, 76);
        }
        /// <summary>
        /// Home Player 5 to 00-20 scale
        /// ex 33
        /// </summary>
        public String HomePlayer5
        {
            get => GetStringFromPositions(77, 78);
            set => InsertSBData(value, 77, 78);
        }
        public String HomePlayer5FoulNumber
        {
            get => GetStringFromPositions(79, 79);
            set => InsertSBData(value, 79, 79);
        }
        /// <summary>
        /// Home player 5 points 00-20 scale
        /// ex 12
        /// </summary>
        public String HomePlayer5Points
        {
            get => GetStringFromPositions(80, 81);
            set => InsertSBData(value, 80, 81);
        }
        /// <summary>
        /// Home bottom center score string,
        /// </summary>
        public String HomeBottomCenter
        {
            // One character at 82, between the last home player and the first guest player.
            get => GetStringFromPositions(82, 82);
            set => InsertSBData(value, 82, 82);
        }
        /// <summary>
        /// Guests Player 1 to 00-20 scale
        /// ex 09
        /// </summary>
        public String GuestPlayer1
        {
            // Guest players 1-3 take 83-97 in five-character blocks.
            get => GetStringFromPositions(83, 84);
            set => InsertSBData(value, 83, 84);
        }
        public String GuestPlayer1FoulNumber
        {
            get => GetStringFromPositions(85, 85);
            set => InsertSBData(value, 85, 85);
        }
        /// <summary>
        /// Guest Player 1 points to 00-03 scale
        /// ex 00
        /// </summary>
        public String GuestPlayer1Points
        {
            get => GetStringFromPositions(86, 87);
            set => InsertSBData(value, 86, 87);
        }
        /// <summary>
        /// Guest player 2 to 00-20 scale
        /// ex 23
        /// </summary>
        public String GuestPlayer2
        {
            get => GetStringFromPositions(88, 89);
            set => InsertSBData(value, 88, 89);
        }
        public String GuestPlayer2FoulNumber
        {
            get => GetStringFromPositions(90, 90);
            set => InsertSBData(value, 90, 90);
        }
        /// <summary>
        /// Guest player 2 points to 00-99 scale
        /// ex 55
        /// </summary>
        public String GuestPlayer2Points
        {
            get => GetStringFromPositions(91, 92);
            set => InsertSBData(value, 91, 92);
        }
        /// <summary>
        /// Guest player 3 to 00-20 scale
        /// ex 34
        /// </summary>
        public String GuestPlayer3
        {
            get => GetStringFromPositions(93, 94);
            set => InsertSBData(value, 93, 94);
        }
        public String GuestPlayer3FoulNumber
        {
            get => GetStringFromPositions(95, 95);
            set => InsertSBData(value, 95, 95);
        }
        /// <summary>
        /// Guest player 3 points to 00-99 scale
        /// ex 10
        /// </summary>
        public String GuestPlayer3Points
        {
            get => GetStringFromPositions(96, 97);
            set => InsertSBData(value, 96, 97);
        }
        /// <summary>
        /// Guests Player 4 to 00-20 scale
        /// ex 34
        /// </summary>
        public String GuestPlayer4
        {
            // Guest players 4 and 5 jump to 121 and 126, past the clock status bytes at 116-118.
            // Offsets 98-115 and 119-120 are not mapped.
            get => GetStringFromPositions(121, 122);
            set => InsertSBData(value, 121, 122);
        }
        public String GuestPlayer4FoulNumber
        {
            get => GetStringFromPositions(123, 123);
            set => InsertSBData(value, 123, 123);
        }
        /// <summary>
        /// Guest player 4 points to 00-99 scale
        /// ex 10
        /// </summary>
        public String GuestPlayer4Points
        {
            get => GetStringFromPositions(124, 125);
            set => InsertSBData(value, 124, 125);
        }
        /// <summary>
        /// Guests Player 5 to 00-20 scale
        /// ex 33
        /// </summary>
        public String GuestPlayer5
        {
            get => GetStringFromPositions(126, 127);
            set => InsertSBData(value, 126, 127);
        }
        public String GuestPlayer5FoulNumber
        {
            get => GetStringFromPositions(128, 128);
            set => InsertSBData(value, 128, 128);
        }
        /// <summary>
        /// Guests player 5 points 00-20 scale
        /// ex 12
        /// </summary>
        public String GuestPlayer5Points
        {
            // This is the last mapped field and ends at 130.
            get => GetStringFromPositions(129, 130);
            set => InsertSBData(value, 129, 130);
        }
    }
}
