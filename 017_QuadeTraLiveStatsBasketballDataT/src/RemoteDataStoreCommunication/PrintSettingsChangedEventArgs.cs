/*
 * Carries a fixture identifier and its print settings for the saved and loaded events; the sending
 * service forwards them only when the identifier matches its fixture.
 */
using System;
using QuadeTra.LiveStats.Basketball.DataContracts.Printing;

namespace QuadeTra.LiveStats.Basketball.DataTransfer.RemoteDataStoreCommunication
{
    public class PrintSettingsChangedEventArgs : EventArgs
    {
        public string FixtureId { get; }
        public PrintSettingsData PrintSettings { get; }

        public PrintSettingsChangedEventArgs(string fixtureId, PrintSettingsData settings)
        {
            FixtureId = fixtureId;
            PrintSettings = settings;
        }
    }
}
