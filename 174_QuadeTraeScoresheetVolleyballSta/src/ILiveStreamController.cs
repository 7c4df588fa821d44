/*
 * Contract for connecting and disconnecting live streams per fixture id, resetting the connection
 * port, submitting post-game edits and reading publish progress, with events raised on status and
 * progress changes.
 */
using System;
using QuadeTra.LiveStats.DataWarehouse.LiveStream;

namespace QuadeTra.eScoresheet.Volleyball.StatsEngine.LiveStream
{
    public interface ILiveStreamController
    {
        bool IsSubmitPostGameEditsInProgress { get; }

        event EventHandler<LiveStreamStatusChangedEventArgs> LiveStreamStatusChanged;
        event EventHandler<LiveStreamProgressChangedEventArgs> LiveStreamProgressChanged;

        void Connect(string fixtureId);
        void Disconnect(string fixtureId);
        void SetPortAndResetConnection(int portNumber);
        void SubmitPostGameEdits(string fixtureId);
        LiveStreamProgress GetPublishProgress(string fixtureId);
    }
}
