/*
 * Maps football fields onto fixed inclusive byte ranges of the shared scoreboard record, from
 * index 8 through 85, with no two properties sharing a byte. Every getter decodes its range
 * through GetStringFromPositions. Every setter goes through InsertSBData, which left-aligns the
 * value, pads it with spaces or cuts it to the range width, and publishes on OnDataChanged when
 * bytes 0 to 136 differ from the last published snapshot. Because the ranges are disjoint, the
 * final bytes do not depend on the order of setter calls, but each call that changes something
 * publishes its own notification.
 */
namespace CalreRix.Model
{
    public class FootballSBData : ClockStatusBaseSBData
    {

        /// <summary>
        /// Two characters at 8 and 9: "5" is stored as "5 " and read back with the trailing space,
        /// while "123" is cut to "12".
        /// </summary>
        public string PlayClock
        {
            get { return GetStringFromPositions(8, 9); }
            set { InsertSBData(value, 8, 9); }
        }

        /// <summary>
        /// Single-byte field: only the first character of a longer value is kept, and an empty
        /// string stores a space.
        /// </summary>
        public string Flag
        {
            get { return GetStringFromPositions(10, 10); }
            set { InsertSBData(value, 10, 10); }
        }

        /// <summary>
        /// Scores are two characters wide, so a three-digit score loses its last digit. The Horn
        /// byte at 13 sits between the two scores and is written on its own.
        /// </summary>
        public string HomeScore
        {
            get { return GetStringFromPositions(11, 12); }
            set { InsertSBData(value, 11, 12); }
        }

        public string Horn
        {
            get { return GetStringFromPositions(13, 13); }
            set { InsertSBData(value, 13, 13); }
        }

        public string GuestScore
        {
            get { return GetStringFromPositions(14, 15); }
            set { InsertSBData(value, 14, 15); }
        }

        public string HomePossession
        {
            get { return GetStringFromPositions(16, 16); }
            set { InsertSBData(value, 16, 16); }
        }

        public string GuestPossession
        {
            get { return GetStringFromPositions(17, 17); }
            set { InsertSBData(value, 17, 17); }
        }

        public string HomeTimeouts
        {
            get { return GetStringFromPositions(18, 18); }
            set { InsertSBData(value, 18, 18); }
        }

        public string GuestTimeouts
        {
            get { return GetStringFromPositions(19, 19); }
            set { InsertSBData(value, 19, 19); }
        }

        /// <summary>
        /// Down, ToGo and BallOn run back to back from 20 to 24. Setting ToGo to "10" changes only
        /// 21 and 22 and leaves Down as it was.
        /// </summary>
        public string Down
        {
            get { return GetStringFromPositions(20, 20); }
            set { InsertSBData(value, 20, 20); }
        }

        public string ToGo
        {
            get { return GetStringFromPositions(21, 22); }
            set { InsertSBData(value, 21, 22); }
        }

        public string BallOn
        {
            get { return GetStringFromPositions(23, 24); }
            set { InsertSBData(value, 23, 24); }
        }

        public string Quarter
        {
            get { return GetStringFromPositions(25, 25); }
            set { InsertSBData(value, 25, 25); }
        }

        /// <summary>
        /// Team names are eight bytes wide: "Wildcats United" is stored as "Wildcats", and "Owls"
        /// is stored and read back as "Owls" plus four spaces.
        /// </summary>
        public string HomeTeamName
        {
            get { return GetStringFromPositions(26, 33); }
            set { InsertSBData(value, 26, 33); }
        }

        public string GuestTeamName
        {
            get { return GetStringFromPositions(34, 41); }
            set { InsertSBData(value, 34, 41); }
        }

        /// <summary>
        /// Yardage fields are four characters each, from 42 to 65, home then visitor. Nothing here
        /// computes HomeTotalYards from rushing and passing, so each total is set on its own.
        /// </summary>
        public string HomeYardsRushing
        {
            get { return GetStringFromPositions(42, 45); }
            set { InsertSBData(value, 42, 45); }
        }

        public string HomeYardsPassing
        {
            get { return GetStringFromPositions(46, 49); }
            set { InsertSBData(value, 46, 49); }
        }

        public string HomeTotalYards
        {
            get { return GetStringFromPositions(50, 53); }
            set { InsertSBData(value, 50, 53); }
        }

        public string VisitorYardsRushing
        {
            get { return GetStringFromPositions(54, 57); }
            set { InsertSBData(value, 54, 57); }
        }

        public string VisitorYardsPassing
        {
            get { return GetStringFromPositions(58, 61); }
            set { InsertSBData(value, 58, 61); }
        }

        public string VisitorTotalYards
        {
            get { return GetStringFromPositions(62, 65); }
            set { InsertSBData(value, 62, 65); }
        }

        public string HomeTotalFirstDowns
        {
            get { return GetStringFromPositions(66, 67); }
            set { InsertSBData(value, 66, 67); }
        }

        public string VisitorTotalFirstDowns
        {
            get { return GetStringFromPositions(68, 69); }
            set { InsertSBData(value, 68, 69); }
        }

        /// <summary>
        /// Per-quarter scores take two bytes each, and home quarter n starts at 70 + 2 × (n − 1),
        /// so quarter 3 is 74–75. The visitor block repeats the pattern from 78, ending with
        /// quarter 4 at 84–85.
        /// </summary>
        public string HomeScoreQuarter1
        {
            get { return GetStringFromPositions(70, 71); }
            set { InsertSBData(value, 70, 71); }
        }

        public string HomeScoreQuarter2
        {
            get { return GetStringFromPositions(72, 73); }
            set { InsertSBData(value, 72, 73); }
        }

        public string HomeScoreQuarter3
        {
            get { return GetStringFromPositions(74, 75); }
            set { InsertSBData(value, 74, 75); }
        }

        public string HomeScoreQuarter4
        {
            get { return GetStringFromPositions(76, 77); }
            set { InsertSBData(value, 76, 77); }
        }


        public string VisitorScoreQuarter1
        {
            get { return GetStringFromPositions(78, 79); }
            set { InsertSBData(value, 78, 79); }
        }

        public string VisitorScoreQuarter2
        {
            get { return GetStringFromPositions(80, 81); }
            set { InsertSBData(value, 80, 81); }
        }

        public string VisitorScoreQuarter3
        {
            get { return GetStringFromPositions(82, 83); }
            set { InsertSBData(value, 82, 83); }
        }

        public string VisitorScoreQuarter4
        {
            get { return GetStringFromPositions(84, 85); }
            set { InsertSBData(value, 84, 85); }
        }
    }
}
