/*
 * Emulates clock start/stop signals for XML scoreboard data, reading and writing the clockstatus,
 * clockmode, clock, playclockstatus and playclock/shotclock elements. All overrides share one
 * XmlDocument. Each one reloads it from its input string before use and returns OuterXml when it
 * changes something. A tag that is not present makes the [0] lookup null, and reading InnerText
 * then throws.
 */
using System.Xml;

namespace CalreRix.Util
{
    public class XmlEmulateStartStopSignal : EmulateStartStopSignal
    {
        private XmlDocument XmlDocument { get; set; }

        public XmlEmulateStartStopSignal()
        {
            // With no resolver, the parser fetches no external resources named in the XML.
            XmlDocument = new XmlDocument { XmlResolver = null };
        }

        protected override string FillEmptySignal(string streamData)
        {
            XmlDocument.LoadXml(streamData);

            if (NoMainClockStatus(streamData))
            {
                XmlDocument.GetElementsByTagName("clockstatus")[0].InnerText = "Stopped";
            }

            // The changed XML must be written back first: NoPlayClockStatus reloads from its
            // argument, and would otherwise drop the "Stopped" just set.
            streamData = XmlDocument.OuterXml;
            XmlDocument.LoadXml(streamData);

            if (NoPlayClockStatus(streamData))
            {
                XmlDocument.GetElementsByTagName("playclockstatus")[0].InnerText = "Stopped";
            }

            return XmlDocument.OuterXml;
        }

        protected override bool NoPlayClockStatus(string streamData)
        {
            XmlDocument.LoadXml(streamData);
            return string.IsNullOrEmpty(XmlDocument.GetElementsByTagName("playclockstatus")[0].InnerText);
        }

        protected override int GetRunningClockFromPlayClock(string streamData)
        {
            XmlDocument.LoadXml(streamData);
            var clockText = XmlDocument.GetElementsByTagName("playclock")?[0]?.InnerText;
            // If there is no playclock element or it is empty, the shotclock element is used
            // instead.
            if (string.IsNullOrEmpty(clockText))
            {
                clockText = XmlDocument.GetElementsByTagName("shotclock")[0].InnerText;
            }
            return GetRunningClock('P', clockText);
        }

        protected override string PushToStreamDataPlayClockStatus(string streamData)
        {
            XmlDocument.LoadXml(streamData);
            XmlDocument.GetElementsByTagName("playclockstatus")[0].InnerText = PlayClockStatus;

            return XmlDocument.OuterXml;
        }

        protected override bool NoMainClockStatus(string streamData)
        {
            XmlDocument.LoadXml(streamData);
            return string.IsNullOrEmpty(XmlDocument.GetElementsByTagName("clockstatus")[0].InnerText);
        }

        protected override int GetRunningClockFromMainClock(string streamData)
        {
            XmlDocument.LoadXml(streamData);
            string clockModeString = XmlDocument.GetElementsByTagName("clockmode")[0].InnerText;
            // An empty clockmode falls back to ':' for this reading.
            char clockMode = ':';
            if (!string.IsNullOrEmpty(clockModeString))
            {
                clockMode = clockModeString[0];
            }
            string clockData = XmlDocument.GetElementsByTagName("clock")[0].InnerText;
            return GetRunningClock(clockMode, clockData);
        }

        protected override void SetMainClockMode(string streamData)
        {
            XmlDocument.LoadXml(streamData);
            var clockModeText = XmlDocument.GetElementsByTagName("clockmode")[0].InnerText;
            // An empty clockmode leaves MainClockMode unchanged.
            if (!string.IsNullOrEmpty(clockModeText))
            {
                MainClockMode = clockModeText[0];
            }
        }

        protected override string PushToStreamDataMainClockStatus(string streamData)
        {
            XmlDocument.LoadXml(streamData);
            // The status text replaces the element's whole content.
            XmlDocument.GetElementsByTagName("clockstatus")[0].InnerText = MainClockStatus;

            return XmlDocument.OuterXml;
        }
    }
}
