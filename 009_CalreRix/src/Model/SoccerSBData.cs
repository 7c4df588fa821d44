/*
 * Maps soccer fields onto byte ranges 11 to 52 of the shared record. Home and guest values are
 * interleaved near the start, and the names and later counters begin at 31. Each setter pads or
 * cuts its value to the range width and can publish OnDataChanged through the inherited
 * InsertSBData.
 */
namespace CalreRix.Model
{
    public class SoccerSBData : ClockStatusBaseSBData
    {
        public string HomeScore
        {
            get { return GetStringFromPositions(11, 12); }
            set { InsertSBData(value, 11, 12); }
        }

        /// <summary>
        /// Each possession flag is one byte placed right after that team's score: HomeScore 11–12,
        /// HomePossession 13, GuestScore 14–15, GuestPossession 16.
        /// </summary>
        public string HomePossession
        {
            get { return GetStringFromPositions(13, 13); }
            set { InsertSBData(value, 13, 13); }
        }

        public string GuestScore
        {
            get { return GetStringFromPositions(14, 15); }
            set { InsertSBData(value, 14, 15); }
        }

        public string GuestPossession
        {
            get { return GetStringFromPositions(16, 16); }
            set { InsertSBData(value, 16, 16); }
        }

        /// <summary>
        /// Shots are two characters wide and corner kicks one, so a HomeCornerKicks value of "12"
        /// is stored as "1".
        /// </summary>
        public string HomeShots
        {
            get { return GetStringFromPositions(17, 18); }
            set { InsertSBData(value, 17, 18); }
        }

        public string HomeCornerKicks
        {
            get { return GetStringFromPositions(19, 19); }
            set { InsertSBData(value, 19, 19); }
        }

        public string GuestShots
        {
            get { return GetStringFromPositions(20, 21); }
            set { InsertSBData(value, 20, 21); }
        }

        public string GuestCornerKicks
        {
            get { return GetStringFromPositions(22, 22); }
            set { InsertSBData(value, 22, 22); }
        }

        public string HomeSaves
        {
            get { return GetStringFromPositions(23, 24); }
            set { InsertSBData(value, 23, 24); }
        }

        public string GuestSaves
        {
            get { return GetStringFromPositions(25, 26); }
            set { InsertSBData(value, 25, 26); }
        }

        public string HomeTimeouts
        {
            get { return GetStringFromPositions(27, 27); }
            set { InsertSBData(value, 27, 27); }
        }

        public string GuestTimeouts
        {
            get { return GetStringFromPositions(28, 28); }
            set { InsertSBData(value, 28, 28); }
        }

        public string Period
        {
            get { return GetStringFromPositions(29, 29); }
            set { InsertSBData(value, 29, 29); }
        }

        /// <summary>
        /// Names are eight characters at 31–38 and 39–46. Longer names are cut, and shorter ones
        /// are padded with spaces on the right.
        /// </summary>
        public string HomeTeamName
        {
            get { return GetStringFromPositions(31, 38); }
            set { InsertSBData(value, 31, 38); }
        }

        public string GuestTeamName
        {
            get { return GetStringFromPositions(39, 46); }
            set { InsertSBData(value, 39, 46); }
        }

        /// <summary>
        /// These single bytes are written separately from HomeCornerKicks at 19 and
        /// GuestCornerKicks at 22, and the code never derives one from the other.
        /// </summary>
        public string HomeCornerKickTens
        {
            get { return GetStringFromPositions(47, 47); }
            set { InsertSBData(value, 47, 47); }
        }

        public string GuestCornerKickTens
        {
            get { return GetStringFromPositions(48, 48); }
            set { InsertSBData(value, 48, 48); }
        }

        /// <summary>
        /// Penalties close the layout at 49–52, two characters per team.
        /// </summary>
        public string HomePenalties
        {
            get { return GetStringFromPositions(49, 50); }
            set { InsertSBData(value, 49, 50); }
        }

        public string GuestPenalties
        {
            get { return GetStringFromPositions(51, 52); }
            set { InsertSBData(value, 51, 52); }
        }
    }
}
