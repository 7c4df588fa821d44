/*
 * Carries a fixture identifier and its new names format to NameFormatUpdated handlers, which
 * ignore events whose identifier is not their own fixture.
 */
using System;
using QuadeTra.LiveStats.Basketball.DataContracts;

namespace QuadeTra.LiveStats.Basketball.DataTransfer.RemoteDataStoreCommunication.MetadataUpdatedHandling
{
    public class NameFormatUpdatedEventArgs : EventArgs
    {
        public string FixtureId { get; }
        public NamesFormat NamesFormat { get; }

        public NameFormatUpdatedEventArgs(string fixtureId, NamesFormat namesFormat)
        {
            FixtureId = fixtureId;
            NamesFormat = namesFormat;
        }
    }
}
