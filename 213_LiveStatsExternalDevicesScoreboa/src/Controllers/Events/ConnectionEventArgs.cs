/*
 * Event payload that pairs the reader settings with a connection status. The constructor sets both
 * values, and both properties keep public setters, so handlers can replace either value after the
 * event is created.
 */
using System;
using LiveStats.ExternalDevices.ScoreboardIntegration.Controllers.Models;
using QuadeTra.LiveStats.ExternalDevices.ScoreboardIntegration.Controllers.Models;

namespace LiveStats.ExternalDevices.ScoreboardIntegration.Controllers.Events
{
    public class ConnectionEventArgs : EventArgs
    {
        public ScoreboardReaderSettingsBase SettingsBase { get; set; }
        public ConnectionStatus ConnectionStatus { get; set; }

        public ConnectionEventArgs(ScoreboardReaderSettingsBase readerSettings,
            ConnectionStatus connectionStatus)
        {
            SettingsBase = readerSettings;
            ConnectionStatus = connectionStatus;
        }
    }
}
