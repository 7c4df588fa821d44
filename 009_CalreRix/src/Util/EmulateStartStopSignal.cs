/*
 * Infers a Running or Stopped status for a play clock and a main clock when an incoming frame
 * carries none, by watching whether the clock value changes between successive frames.
 * EmulateSignal is the entry point, and subclasses supply the format-specific reading and writing
 * of each frame. Previous values and stopwatches live in fields, so one instance must see the
 * frames of a single stream, in order.
 */
namespace CalreRix.Util
{
    using System.Diagnostics;

    public abstract class EmulateStartStopSignal
    {
        /// <summary>
        /// Main-clock display format taken from the previous frame. MainClockEmulation uses it to
        /// pick the stop threshold, and it starts as ':'.
        /// </summary>
        protected char MainClockMode { get; set; }
        protected string MainClockStatus { get; private set; }
        protected string PlayClockStatus { get; private set; }
        private Stopwatch PlayClockStopwatch { get; }
        private Stopwatch MainClockStopStopwatch { get; }
        /// <summary>
        /// MainClock and PlayClock hold the last value read, in tenths of a second; -1 marks a
        /// clock that has not been seeded yet.
        /// </summary>
        private int MainClock { get; set; }
        private int PlayClock { get; set; }

        protected EmulateStartStopSignal()
        {
            MainClockMode = ':';
            MainClockStatus = "";
            MainClock = -1;
            PlayClockStatus = "";
            PlayClock = -1;
            PlayClockStopwatch = new Stopwatch();
            MainClockStopStopwatch = new Stopwatch();
        }

        protected abstract string FillEmptySignal(string streamData);

        protected abstract bool NoPlayClockStatus(string streamData);

        protected abstract int GetRunningClockFromPlayClock(string streamData);

        protected abstract string PushToStreamDataPlayClockStatus(string streamData);

        protected abstract bool NoMainClockStatus(string streamData);

        protected abstract int GetRunningClockFromMainClock(string streamData);

        protected abstract void SetMainClockMode(string streamData);

        protected abstract string PushToStreamDataMainClockStatus(string streamData);

        /// <summary>
        /// Converts clock text to tenths of a second by mode. ':' reads "MM:SS" ("12:34" gives
        /// 12*600 + 34*10 = 7540), '.' reads "SS.t" ("45.7" gives 457) and 'P' reads whole seconds
        /// ("24" gives 240). Any other mode yields 0, as does null, short or non-numeric text.
        /// </summary>
        protected int GetRunningClock(char mode, string s)
        {
            var runningClock = 0;

            try
            {
                switch (mode)
                {
                    case ':':
                        runningClock = int.Parse(s.Substring(0, 2)) * 60 * 10 + int.Parse(s.Substring(3, 2)) * 10;
                        break;
                    case '.':
                        runningClock = int.Parse(s.Substring(0, 2)) * 10 + int.Parse(s.Substring(3, 1));
                        break;
                    case 'P':
                        runningClock = int.Parse(s) * 10;
                        break;
                }
            }
            catch
            {
                runningClock = 0;
            }

            return runningClock;
        }

        public virtual string EmulateSignal(string streamData)
        {
            if (NoPlayClockStatus(streamData))
            {
                // The first frame without a status seeds the previous value, so that frame
                // compares equal and leaves the status empty. FillEmptySignal then turns the empty
                // initial status into Stopped.
                if (PlayClock == -1)
                {
                    PlayClock = GetRunningClockFromPlayClock(streamData);
                    PlayClockStopwatch.Restart();
                }

                streamData = PlayClockEmulation(streamData);
            }

            if (NoMainClockStatus(streamData))
            {
                if (MainClock == -1)
                {
                    MainClock = GetRunningClockFromMainClock(streamData);
                    MainClockStopStopwatch.Restart();
                }

                streamData = MainClockEmulation(streamData);
            }

            // Runs after both emulations, so any status still empty, including the initial one,
            // gets filled in.
            streamData = FillEmptySignal(streamData);

            return streamData;
        }

        private string PlayClockEmulation(string streamData)
        {
            var playClock = GetRunningClockFromPlayClock(streamData);

            // A changed value means the clock is running, and an unchanged value for 1.5 s means
            // it has stopped. Reset zeroes and halts the stopwatch, so Elapsed stays 0 and the
            // status stays Stopped until the value changes again.
            if (playClock != PlayClock)
            {
                PlayClockStatus = "Running";
                PlayClockStopwatch.Restart();
            }
            else if (playClock == PlayClock)
            {
                if (PlayClockStopwatch.ElapsedMilliseconds >= 1500)
                {
                    PlayClockStatus = "Stopped";
                    PlayClockStopwatch.Reset();
                }
            }

            PlayClock = playClock;

            return PushToStreamDataPlayClockStatus(streamData);
        }

        private string MainClockEmulation(string streamData)
        {
            var mainClock = GetRunningClockFromMainClock(streamData);

            if (mainClock != MainClock)
            {
                MainClockStatus = "Running";
                MainClockStopStopwatch.Restart();
            }
            else if (MainClockMode == ':' && mainClock == MainClock)
            {
                if (MainClockStopStopwatch.ElapsedMilliseconds >= 1500)
                {
                    MainClockStatus = "Stopped";
                    MainClockStopStopwatch.Reset();
                }
            }
            else if (MainClockMode == '.' && mainClock == MainClock)
            {
                if (MainClockStopStopwatch.ElapsedMilliseconds >= 150)
                {
                    MainClockStatus = "Stopped";
                    MainClockStopStopwatch.Reset();
                }
            }

            MainClock = mainClock;

            // Updated only after the comparison, so a mode change first affects the next frame's
            // threshold.
            SetMainClockMode(streamData);

            return PushToStreamDataMainClockStatus(streamData);
        }
    }
}
