/*
 * Emulates clock start/stop signals for fixed-position scoreboard strings, filling the base
 * class's hooks with reads and writes at set character indexes. Index 116 holds the main clock
 * status, 117 the clock mode and 118 the play clock status. The main clock digits sit at 2–5 and
 * the play clock at 8–9. Each write makes a new string with one character replaced.
 */
using System;
using System.Text;

namespace CalreRix.Util
{
    public class SBDataStartStopSignal : EmulateStartStopSignal
    {
        public override string EmulateSignal(string streamData)
        {
            // Only strings long enough to have index 118 reach the base logic; shorter strings are
            // returned as they are.
            if (streamData.Length > 118)
            {
                streamData = base.EmulateSignal(streamData);
            }

            return streamData;
        }

        #region override Protected methods

        protected override string FillEmptySignal(string streamData)
        {
            if (NoMainClockStatus(streamData))
            {
                // A blank status becomes 'S', the first letter of "Stopped".
                streamData = ReplaceAt(streamData, 116, "Stopped"[0]);
            }

            if (NoPlayClockStatus(streamData))
            {
                streamData = ReplaceAt(streamData, 118, "Stopped"[0]);
            }

            return streamData;
        }

        protected override int GetRunningClockFromMainClock(string streamData)
        {
            var clock = -1;
            // Only '.' and ':' modes give a clock; any other mode character leaves -1.
            switch (streamData[117])
            {
                case '.':
                    clock = GetRunningClock(streamData[117], GetDecimalsClockFromData(streamData));
                    break;
                case ':':
                    clock = GetRunningClock(streamData[117], GetNormalClockFromData(streamData));
                    break;
            }
            return clock;
        }

        protected override void SetMainClockMode(string streamData)
        {
            MainClockMode = streamData[117];
        }

        protected override string PushToStreamDataMainClockStatus(string streamData)
        {
            // An empty status is written as a space, which NoMainClockStatus then treats as unset.
            var mainClockStatus = MainClockStatus != "" ? MainClockStatus[0] : ' ';
            streamData = ReplaceAt(streamData, 116, mainClockStatus);

            return streamData;
        }

        protected override bool NoMainClockStatus(string streamData)
        {
            return streamData[116] == ' ';
        }

        protected override int GetRunningClockFromPlayClock(string streamData)
        {
            return GetRunningClock('P', streamData.Substring(8, 2));
        }

        protected override string PushToStreamDataPlayClockStatus(string streamData)
        {
            char playClockStatus = PlayClockStatus != "" ? PlayClockStatus[0] : ' ';
            streamData = ReplaceAt(streamData, 118, playClockStatus);

            return streamData;
        }

        protected override bool NoPlayClockStatus(string streamData)
        {
            return streamData[118] == ' ';
        }
        #endregion

        #region private methods

        private string GetDecimalsClockFromData(string streamData)
        {
            // Example: digits "125" at indexes 2–4 give "12.5".
            string left = streamData.Substring(2, 2);
            string right = streamData.Substring(4, 1);

            return left + '.' + right;
        }

        private string GetNormalClockFromData(string streamData)
        {
            // Example: digits "0930" at indexes 2–5 give "09:30".
            var min = streamData.Substring(2, 2);
            var sec = streamData.Substring(4, 2);

            return min + ':'.ToString() + sec;
        }

        private string ReplaceAt(string input, int index, char newChar)
        {
            if (input == null)
            {
                throw new ArgumentNullException();
            }

            StringBuilder stringBuffer = new StringBuilder(input);
            // An index past the end throws ArgumentOutOfRangeException from StringBuilder.
            stringBuffer[index] = newChar;
            return stringBuffer.ToString();
        }

        #endregion
    }
}
