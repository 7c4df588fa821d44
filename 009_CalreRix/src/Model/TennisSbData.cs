/*
 * Maps tennis fields onto bytes 6 to 97 of the shared record and inherits the layer fields at 98
 * to 101, so the two layouts meet without overlapping. Unlike the other sport records here, it
 * builds on LayerBaseSBData rather than ClockStatusBaseSBData, so Clock comes from SBData at 2 to
 * 5 and Set starts right after it. Fields are grouped as points, per-set values for top and
 * bottom, serve markers, state flags, names, five tie-break pairs and a second row of per-set
 * values. Every accessor uses the inherited fixed-range helpers.
 */
namespace CalreRix.Model
{
    public class TennisSBData : LayerBaseSBData
    {
        /// <summary>
        /// One character wide, so "10" would be stored as "1".
        /// </summary>
        public string Set
        {
            get { return GetStringFromPositions(6, 6); }
            set { InsertSBData(value, 6, 6); }
        }

        /// <summary>
        /// Points are two characters each, top at 7–8 and bottom at 9–10, so "A" is stored as "A "
        /// and returned with the trailing space.
        /// </summary>
        public string TopPoints
        {
            get { return GetStringFromPositions(7, 8); }
            set { InsertSBData(value, 7, 8); }
        }

        public string BottomPoints
        {
            get { return GetStringFromPositions(9, 10); }
            set { InsertSBData(value, 9, 10); }
        }

        /// <summary>
        /// Top per-set values use one byte per set at 11–15, with set n at 10 + n. Bottom values
        /// follow the same scheme at 18–22, with set n at 17 + n, and the two serve bytes sit
        /// between the blocks.
        /// </summary>
        public string TopSet1
        {
            get { return GetStringFromPositions(11, 11); }
            set { InsertSBData(value, 11, 11); }
        }

        public string TopSet2
        {
            get { return GetStringFromPositions(12, 12); }
            set { InsertSBData(value, 12, 12); }
        }

        public string TopSet3
        {
            get { return GetStringFromPositions(13, 13); }
            set { InsertSBData(value, 13, 13); }
        }

        public string TopSet4
        {
            get { return GetStringFromPositions(14, 14); }
            set { InsertSBData(value, 14, 14); }
        }

        public string TopSet5
        {
            get { return GetStringFromPositions(15, 15); }
            set { InsertSBData(value, 15, 15); }
        }

        /// <summary>
        /// Top and bottom serve markers are separate bytes, and setting one leaves the other as it
        /// was.
        /// </summary>
        public string TopServe
        {
            get { return GetStringFromPositions(16, 16); }
            set { InsertSBData(value, 16, 16); }
        }

        public string BottomServe
        {
            get { return GetStringFromPositions(17, 17); }
            set { InsertSBData(value, 17, 17); }
        }

        public string BottomSet1
        {
            get { return GetStringFromPositions(18, 18); }
            set { InsertSBData(value, 18, 18); }
        }

        public string BottomSet2
        {
            get { return GetStringFromPositions(19, 19); }
            set { InsertSBData(value, 19, 19); }
        }

        public string BottomSet3
        {
            get { return GetStringFromPositions(20, 20); }
            set { InsertSBData(value, 20, 20); }
        }

        public string BottomSet4
        {
            get { return GetStringFromPositions(21, 21); }
            set { InsertSBData(value, 21, 21); }
        }

        public string BottomSet5
        {
            get { return GetStringFromPositions(22, 22); }
            set { InsertSBData(value, 22, 22); }
        }

        /// <summary>
        /// Court at 23 and GameNumber1 at 24 are one byte each. GameNumber at 85 is a separate
        /// field, and writing one never changes the other.
        /// </summary>
        public string Court
        {
            get { return GetStringFromPositions(23, 23); }
            set { InsertSBData(value, 23, 23); }
        }

        public string GameNumber1
        {
            get { return GetStringFromPositions(24, 24); }
            set { InsertSBData(value, 24, 24); }
        }

        /// <summary>
        /// Team scores are two characters wide, top at 25–26 and bottom at 27–28.
        /// </summary>
        public string TopTeamScore
        {
            get { return GetStringFromPositions(25, 26); }
            set { InsertSBData(value, 25, 26); }
        }

        public string BottomTeamScore
        {
            get { return GetStringFromPositions(27, 28); }
            set { InsertSBData(value, 27, 28); }
        }

        /// <summary>
        /// IsDeuce and Advantage are single characters at 29 and 30. The code stores whatever
        /// character is given and attaches no meaning to it.
        /// </summary>
        public string IsDeuce
        {
            get { return GetStringFromPositions(29, 29); }
            set { InsertSBData(value, 29, 29); }
        }

        public string Advantage
        {
            get { return GetStringFromPositions(30, 30); }
            set { InsertSBData(value, 30, 30); }
        }

        /// <summary>
        /// Names are eight bytes each, packed at 31–62 in the order top player, bottom player, top
        /// team, bottom team. "Ann" is stored as "Ann" plus five spaces.
        /// </summary>
        public string TopPlayerName
        {
            get { return GetStringFromPositions(31, 38); }
            set { InsertSBData(value, 31, 38); }
        }

        public string BottomPlayerName
        {
            get { return GetStringFromPositions(39, 46); }
            set { InsertSBData(value, 39, 46); }
        }

        public string TopTeamName
        {
            get { return GetStringFromPositions(47, 54); }
            set { InsertSBData(value, 47, 54); }
        }

        public string BottomTeamName
        {
            get { return GetStringFromPositions(55, 62); }
            set { InsertSBData(value, 55, 62); }
        }

        /// <summary>
        /// IsTieBreak is a lone byte at 63. The tie-break scores after it are written on their own
        /// and are not cleared when the flag changes.
        /// </summary>
        public string IsTieBreak
        {
            get { return GetStringFromPositions(63, 63); }
            set { InsertSBData(value, 63, 63); }
        }

        /// <summary>
        /// Tie-break scores use two characters per side and four bytes per set. Set n top starts at
        /// 64 + 4 × (n − 1) and bottom two bytes later, so set 3 uses 72–73 and 74–75.
        /// </summary>
        public string Set1TopTieBreak
        {
            get { return GetStringFromPositions(64, 65); }
            set { InsertSBData(value, 64, 65); }
        }

        public string Set1BottomTieBreak
        {
            get { return GetStringFromPositions(66, 67); }
            set { InsertSBData(value, 66, 67); }
        }

        public string Set2TopTieBreak
        {
            get { return GetStringFromPositions(68, 69); }
            set { InsertSBData(value, 68, 69); }
        }

        public string Set2BottomTieBreak
        {
            get { return GetStringFromPositions(70, 71); }
            set { InsertSBData(value, 70, 71); }
        }

        public string Set3TopTieBreak
        {
            get { return GetStringFromPositions(72, 73); }
            set { InsertSBData(value, 72, 73); }
        }

        public string Set3BottomTieBreak
        {
            get { return GetStringFromPositions(74, 75); }
            set { InsertSBData(value, 74, 75); }
        }

        public string Set4TopTieBreak
        {
            get { return GetStringFromPositions(76, 77); }
            set { InsertSBData(value, 76, 77); }
        }

        public string Set4BottomTieBreak
        {
            get { return GetStringFromPositions(78, 79); }
            set { InsertSBData(value, 78, 79); }
        }

        public string Set5TopTieBreak
        {
            get { return GetStringFromPositions(80, 81); }
            set { InsertSBData(value, 80, 81); }
        }

        public string Set5BottomTieBreak
        {
            get { return GetStringFromPositions(82, 83); }
            set { InsertSBData(value, 82, 83); }
        }

        /// <summary>
        /// IsSet3 at 84 and GameNumber at 85 sit between the tie-break block and the second row of
        /// per-set values.
        /// </summary>
        public string IsSet3
        {
            get { return GetStringFromPositions(84, 84); }
            set { InsertSBData(value, 84, 84); }
        }

        public string GameNumber
        {
            get { return GetStringFromPositions(85, 85); }
            set { InsertSBData(value, 85, 85); }
        }

        /// <summary>
        /// The second row repeats the one-byte-per-set pattern: top at 86–90, with set n at 85 + n,
        /// and bottom at 91–95, with set n at 90 + n.
        /// </summary>
        public string SecondTopSet1
        {
            get { return GetStringFromPositions(86, 86); }
            set { InsertSBData(value, 86, 86); }
        }

        public string SecondTopSet2
        {
            get { return GetStringFromPositions(87, 87); }
            set { InsertSBData(value, 87, 87); }
        }

        public string SecondTopSet3
        {
            get { return GetStringFromPositions(88, 88); }
            set { InsertSBData(value, 88, 88); }
        }

        public string SecondTopSet4
        {
            get { return GetStringFromPositions(89, 89); }
            set { InsertSBData(value, 89, 89); }
        }

        public string SecondTopSet5
        {
            get { return GetStringFromPositions(90, 90); }
            set { InsertSBData(value, 90, 90); }
        }

        public string SecondBottomSet1
        {
            get { return GetStringFromPositions(91, 91); }
            set { InsertSBData(value, 91, 91); }
        }

        public string SecondBottomSet2
        {
            get { return GetStringFromPositions(92, 92); }
            set { InsertSBData(value, 92, 92); }
        }

        public string SecondBottomSet3
        {
            get { return GetStringFromPositions(93, 93); }
            set { InsertSBData(value, 93, 93); }
        }

        public string SecondBottomSet4
        {
            get { return GetStringFromPositions(94, 94); }
            set { InsertSBData(value, 94, 94); }
        }

        public string SecondBottomSet5
        {
            get { return GetStringFromPositions(95, 95); }
            set { InsertSBData(value, 95, 95); }
        }

        /// <summary>
        /// PacketTwittle is a single byte at 97, the last tennis field before the inherited Layer
        /// byte at 98.
        /// </summary>
        public string PacketTwittle
        {
            get { return GetStringFromPositions(97, 97); }
            set { InsertSBData(value, 97, 97); }
        }

    }
}
