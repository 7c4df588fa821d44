/*
 * Implements the clock-status emulation for JSON frames. Every hook parses the frame anew, reads
 * or writes fields under the "iframe" object and returns re-serialized text, so each push hands a
 * fresh string to the next step.
 */
namespace CalreRix.Util
{
    using Newtonsoft.Json.Linq;

    public class JSonEmulateStartStopSignal : EmulateStartStopSignal
    {
        protected override string FillEmptySignal(string streamData)
        {
            var jsonResult = JObject.Parse(streamData);

            // Only statuses still missing or blank after emulation are set to "Stopped".
            if (NoMainClockStatus(streamData))
            {
                jsonResult["iframe"]["clockstatus"] = "Stopped";
            }

            if (NoPlayClockStatus(streamData))
            {
                jsonResult["iframe"]["playclockstatus"] = "Stopped";
            }

            return jsonResult.ToString();
        }

        protected override bool NoPlayClockStatus(string streamData)
        {
            // A missing iframe or field, an empty string and whitespace alone all count as no
            // status.
            var clockStatus = (string) JObject.Parse(streamData)["iframe"]?["playclockstatus"];
            return string.IsNullOrEmpty(clockStatus?.Trim());
        }

        protected override int GetRunningClockFromPlayClock(string streamData)
        {
            var jsonResult = JObject.Parse(streamData);

            var playclock = (string) jsonResult["iframe"]?["playclock"];

            // Falls back to "shotclock" when "playclock" is absent or empty. Both are read as
            // whole seconds, so "24" gives 240.
            if (string.IsNullOrEmpty(playclock))
            {
                playclock = (string) jsonResult["iframe"]?["shotclock"];
            }

            return GetRunningClock('P', playclock);
        }

        protected override string PushToStreamDataPlayClockStatus(string streamData)
        {
            var jsonResult = JObject.Parse(streamData);
            jsonResult["iframe"]["playclockstatus"] = PlayClockStatus;
            return jsonResult.ToString();
        }

        protected override bool NoMainClockStatus(string streamData)
        {
            var clockStatus = (string) JObject.Parse(streamData)["iframe"]?["clockstatus"];
            return string.IsNullOrEmpty(clockStatus?.Trim());
        }

        protected override int GetRunningClockFromMainClock(string streamData)
        {
            var jsonResult = JObject.Parse(streamData);

            var playmode = (string) jsonResult["iframe"]?["clockmode"];
            char mode = ':';

            // The first character of clockmode picks the parse format, with ':' as the default.
            // For example, clockmode "." with clock "09.3" gives 93.
            if (!string.IsNullOrEmpty(playmode))
            {
                mode = playmode[0];
            }

            var clock = (string) jsonResult["iframe"]?["clock"];

            return GetRunningClock(mode, clock);
        }

        protected override void SetMainClockMode(string streamData)
        {
            var jsonResult = JObject.Parse(streamData);

            var mode = (string) jsonResult["iframe"]?["clockmode"];

            // An absent or empty clockmode keeps the mode from earlier frames.
            if (!string.IsNullOrEmpty(mode))
            {
                MainClockMode = mode[0];
            }
        }

        protected override string PushToStreamDataMainClockStatus(string streamData)
        {
            var jsonResult = JObject.Parse(streamData);
            jsonResult["iframe"]["clockstatus"] = MainClockStatus;
            return jsonResult.ToString();
        }
    }
}
