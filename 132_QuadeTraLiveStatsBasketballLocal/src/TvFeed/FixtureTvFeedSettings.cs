/*
 * Plain mutable holder pairing a fixture id with that fixture's TV feed on/off flag and port
 * number.
 */
using System;

namespace QuadeTra.LiveStats.Basketball.LocalStorage.TvFeed
{
    public class FixtureTvFeedSettings
    {
        /// <summary>
        /// Stores the arguments unchanged, with no check on the id or the port range.
        /// </summary>
        public FixtureTvFeedSettings(string fixtureId, bool isOn, int portNumber)
        {
            FixtureId = fixtureId;
            IsOn = isOn;
            PortNumber = portNumber;
        }
        
        public string FixtureId { get; set; }

        public bool IsOn { get; set; }

        public Int32 PortNumber { get; set; }
    }
}
