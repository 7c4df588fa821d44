using System;

namespace CalreRix.Model
{
    /// <summary>
    /// Baseball fields at fixed offsets in the frame. Each start/end pair is inclusive, so Inning
    /// at 9-10 holds the two digits "01". Offsets 0-5 are not mapped here; SBDataStartStopSignal
    /// reads the main clock from 2-5.
    /// </summary>
    public class BaseballSBData : ClockStatusBaseSBData
    {
        /// <summary>
        /// Balls to 0-3 scale
        /// Example 2
        /// </summary>
        public String Balls
        {
            get => GetStringFromPositions(6, 6);
            set => InsertSBData(value, 6, 6);
        }
        /// <summary>
        /// Strikes to 0-2 scale
        /// ex. : 2
        /// </summary>
        public String Strikes
        {
            get => GetStringFromPositions(7, 7);
            set => InsertSBData(value, 7, 7);
        }
        /// <summary>
        /// Outs to 0-2 scale
        /// ex : 1
        /// </summary>
        public String Outs
        {
            get => GetStringFromPositions(8, 8);
            set => InsertSBData(value, 8, 8);
        }
        /// <summary>
        /// Inning to 01-19 scale
        /// ex 01
        /// </summary>
        public String Inning
        {
            // Two characters, so innings are zero padded: inning 7 is stored as "07".
            get => GetStringFromPositions(9, 10);
            set => InsertSBData(value, 9, 10);
        }
        /// <summary>
        /// Guest Runs to 00-99 scale
        /// ex 09
        /// </summary>
        public String GuestRuns
        {
            get => GetStringFromPositions(11, 12);
            set => InsertSBData(value, 11, 12);
        }
        /// <summary>
        /// Home Runs to 01-99 scale
        /// ex: 25
        /// </summary>
        public String HomeRuns
        {
            get => GetStringFromPositions(13, 14);
            set => InsertSBData(value, 13, 14);
        }
        /// <summary>
        /// Top/Bottom Innings indicator
        /// t = top, b = bottom
        /// </summary>
        public String TopBottomInning
        {
            // One character, 't' or 'b'. It is separate from the TopOfInning and BottomOfInning
            // flags at 26-27.
            get => GetStringFromPositions(15, 15);
            set => InsertSBData(value, 15, 15);
        }
        /// <summary>
        /// Guest Hits to 00-99 scale
        /// ex : 05
        /// </summary>
        public String GuestHits
        {
            // Hits follow the runs layout, guest first at 16-17, then home at 18-19.
            get => GetStringFromPositions(16, 17);
            set => InsertSBData(value, 16, 17);
        }
        /// <summary>
        /// Home Hits to 01-99 scale
        /// ex 51:
        /// </summary>
        public String HomeHits
        {
            get => GetStringFromPositions(18, 19);
            set => InsertSBData(value, 18, 19);
        }
        /// <summary>
        /// Guest Errors to 0-9 scale
        /// ex: 0
        /// </summary>
        public String GuestErrors
        {
            // Errors get one character per team, so values above 9 don't fit.
            get => GetStringFromPositions(20, 20);
            set => InsertSBData(value, 20, 20);
        }
        /// <summary>
        /// Home Errors to 0-9 scale
        /// ex: 0
        /// </summary>
        public String HomeErrors
        {
            get => GetStringFromPositions(21, 21);
            set => InsertSBData(value, 21, 21);
        }
        /// <summary>
        /// At Bat Player
        /// 01-14 scale
        /// ex 09
        /// </summary>
        public String AtBat
        {
            // Two characters, so batter 9 is sent as "09".
            get => GetStringFromPositions(22, 23);
            set => InsertSBData(value, 22, 23);
        }
        /// <summary>
        /// Error Flag to 0-1 scale
        /// 0=no, 1 = yes
        /// </summary>
        public String ErrorFlag
        {
            get => GetStringFromPositions(24, 24);
            set => InsertSBData(value, 24, 24);
        }
        /// <summary>
        /// Guest Error Number to scale 0-1
        /// 0 = home, 1 = guest
        /// </summary>
        public String GuestErrorNumber
        {
            get => GetStringFromPositions(25, 25);
            set => InsertSBData(value, 25, 25);
        }
        /// <summary>
        /// Top Of Inning to scale 0-1
        /// 0 = bottom, 1 = top
        /// </summary>
        public String TopOfInning
        {
            // Each setter writes only its own slot. TopBottomInning, TopOfInning and
            // BottomOfInning are not kept in step with each other here.
            get => GetStringFromPositions(26, 26);
            set => InsertSBData(value, 26, 26);
        }
        /// <summary>
        /// Bottom of inning to scale 0-1
        /// 0 = top, 1 = bottom
        /// </summary>
        public String BottomOfInning
        {
            get => GetStringFromPositions(27, 27);
            set => InsertSBData(value, 27, 27);
        }
        /// <summary>
        /// Guest Inning 1 to scale 0-9
        /// </summary>
        public String GuestInning1
        {
            // Line-score slots alternate guest then home from offset 30. Inning n sits at 30 +
            // 2(n-1) for the guest and 31 + 2(n-1) for home, so inning 7 uses 42 and 43. Offsets
            // 28-29 are not mapped.
            get => GetStringFromPositions(30, 30);
            set => InsertSBData(value, 30, 30);
        }
        /// <summary>
        /// Home Innning 1 to scale 0-9
        /// </summary>
        public String HomeInning1
        {
            get => GetStringFromPositions(31, 31);
            set => InsertSBData(value, 31, 31);
        }
        /// <summary>
        /// Guest Innning 2 to scale 0-9
        /// </summary>
        public String GuestInning2
        {
            get => GetStringFromPositions(32, 32);
            set => InsertSBData(value, 32, 32);
        }
        /// <summary>
        /// Home Innning 2 to scale 0-9
        /// </summary>
        public String HomeInning2
        {
            get => GetStringFromPositions(33, 33);
            set => InsertSBData(value, 33, 33);
        }
        /// <summary>
        /// Guest Innning 3 to scale 0-9
        /// </summary>
        public String GuestInning3
        {
            get => GetStringFromPositions(34, 34);
            set => InsertSBData(value, 34, 34);
        }
        /// <summary>
        /// Home Innning 3 to scale 0-9
        /// </summary>
        public String HomeInning3
        {
            get => GetStringFromPositions(35, 35);
            set => InsertSBData(value, 35, 35);
        }
        /// <summary>
        /// Guest Innning 4 to scale 0-9
        /// </summary>
        public String GuestInning4
        {
            get => GetStringFromPositions(36, 36);
            set => InsertSBData(value, 36, 36);
        }
        /// <summary>
        /// Home Innning 4 to scale 0-9
        /// </summary>
        public String HomeInning4
        {
            get => GetStringFromPositions(37, 37);
            set => InsertSBData(value, 37, 37);
        }
        /// <summary>
        /// Guest Innning 5 to scale 0-9
        /// </summary>
        public String GuestInning5
        {
            get => GetStringFromPositions(38, 38);
            set => InsertSBData(value, 38, 38);
        }
        /// <summary>
        /// Home Innning 5 to scale 0-9
        /// </summary>
        public String HomeInning5
        {
            get => GetStringFromPositions(39, 39);
            set => InsertSBData(value, 39, 39);
        }
        /// <summary>
        /// Guest Innning 6 to scale 0-9
        /// </summary>
        public String GuestInning6
        {
            get => GetStringFromPositions(40, 40);
            set => InsertSBData(value, 40, 40);
        }
        /// <summary>
        /// Home Innning 6 to scale 0-9
        /// </summary>
        public String HomeInning6
        {
            get => GetStringFromPositions(41, 41);
            set => InsertSBData(value, 41, 41);
        }
        /// <summary>
        /// Guest Innning 7 to scale 0-9
        /// </summary>
        public String GuestInning7
        {
            get => GetStringFromPositions(42, 42);
            set => InsertSBData(value, 42, 42);
        }
        /// <summary>
        /// Home Innning 7 to scale 0-9
        /// </summary>
        public String HomeInning7
        {
            get => GetStringFromPositions(43, 43);
            set => InsertSBData(value, 43, 43);
        }
        /// <summary>
        /// Guest Innning 8 to scale 0-9
        /// </summary>
        public String GuestInning8
        {
            get => GetStringFromPositions(44, 44);
            set => InsertSBData(value, 44, 44);
        }
        /// <summary>
        /// Home Innning 8 to scale 0-9
        /// </summary>
        public String HomeInning8
        {
            get => GetStringFromPositions(45, 45);
            set => InsertSBData(value, 45, 45);
        }
        /// <summary>
        /// Guest Innning 9 to scale 0-9
        /// </summary>
        public String GuestInning9
        {
            get => GetStringFromPositions(46, 46);
            set => InsertSBData(value, 46, 46);
        }
        /// <summary>
        /// Home Innning 9 to scale 0-9
        /// </summary>
        public String HomeInning9
        {
            get => GetStringFromPositions(47, 47);
            set => InsertSBData(value, 47, 47);
        }
        /// <summary>
        /// Guest Innning 10 to scale 0-9
        /// </summary>
        public String GuestInning10
        {
            // Inning 10 is the last line-score slot (48-49), and each inning holds a single digit
            // per team.
            get => GetStringFromPositions(48, 48);
            set => InsertSBData(value, 48, 48);
        }
        /// <summary>
        /// Home Innning 10 to scale 0-9
        /// </summary>
        public String HomeInning10
        {
            get => GetStringFromPositions(49, 49);
            set => InsertSBData(value, 49, 49);
        }
        /// <summary>
        /// Guest Team name : 8 char to fill space
        /// ex VISITORS 
        /// </summary>
        public String GuestTeamName
        {
            // Eight characters, 50-57, padded with spaces as in "HOME    ". Guest comes before
            // home here, while BasketballSBData puts home first.
            get => GetStringFromPositions(50, 57);
            set => InsertSBData(value, 50, 57);
        }
        /// <summary>
        /// Home team name: 8 char to fill space
        /// ex HOME    
        /// </summary>
        public String HomeTeamName
        {
            get => GetStringFromPositions(58, 65);
            set => InsertSBData(value, 58, 65);
        }
        /// <summary>
        /// On First Runner 
        /// 0 = off, 1 = on
        /// </summary>
        public String OnFirst
        {
            // The runner flags at 66-68 follow base order: first, second, third.
            get => GetStringFromPositions(66, 66);
            set => InsertSBData(value, 66, 66);
        }
        /// <summary>
        /// On Second Runner
        /// 0 = off, 1 = on
        /// </summary>
        public String OnSecond
        {
            get => GetStringFromPositions(67, 67);
            set => InsertSBData(value, 67, 67);
        }
        /// <summary>
        /// On Third runner
        /// 0 = off, 1 = on
        /// </summary>
        public String OnThird
        {
            get => GetStringFromPositions(68, 68);
            set => InsertSBData(value, 68, 68);
        }
        /// <summary>
        /// Pitch Speed to 1-5/0-999 scale
        /// ex 089
        /// </summary>
        public String PitchSpeed
        {
            // Three characters, so a speed of 89 is written "089".
            get => GetStringFromPositions(69, 71);
            set => InsertSBData(value, 69, 71);
        }
        /// <summary>
        /// Pitch Count to 0-999 scale
        /// ex 074
        /// </summary>
        public String PitchCount
        {
            // This is the last mapped field and ends at 74. Offsets 75-115 are not mapped before
            // the clock status at 116.
            get => GetStringFromPositions(72, 74);
            set => InsertSBData(value, 72, 74);
        }
    }
}
