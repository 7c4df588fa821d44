/*
 * Carries one connection status change to ConnectionStatusChanged listeners: the fixture id, the
 * reader settings then in use (exposed as SettingsBase) and the new status. All three are fixed at
 * construction.
 */
using System;
using QuadeTra.LiveStats.ExternalDevices.ScoreboardIntegration.Controllers.Models;

namespace QuadeTra.LiveStats.ExternalDevices.ScoreboardIntegration.Controllers.Events
{
    public sealed class ConnectionEventArgs : EventArgs
    {
        public string FixtureId { get; }
        public ScoreboardReaderSettings SettingsBase { get; }
        public ConnectionStatus ConnectionStatus { get; }

        public ConnectionEventArgs(string fixtureId, ScoreboardReaderSettings readerSettings, ConnectionStatus connectionStatus)
        {
            FixtureId = fixtureId;
            SettingsBase = readerSettings;
            ConnectionStatus = connectionStatus;
        }
    }
}
