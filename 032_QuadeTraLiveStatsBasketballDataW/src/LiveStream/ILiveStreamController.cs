/*
 * Per-fixture live stream contract: callers connect, disconnect and query state by fixture id,
 * read publish progress or subscribe to change events, and can change the port or submit post-game
 * edits.
 */
using System;

namespace QuadeTra.LiveStats.Basketball.DataWarehouse.LiveStream
{
    public interface ILiveStreamController
    {
        bool IsConnected(string fixtureId);
        void Connect(string fixtureId);
        void Disconnect(string fixtureId);
        void SubmitPostGameEdits(string fixtureId);
        void ChangePort(int portNumber);
        bool IsSubmitPostGameEditsInProgress { get; }

        LiveStreamProgress GetPublishProgress(string fixtureId);

        /// <summary>
        /// Status change events carry no fixture id, unlike progress change events.
        /// </summary>
        event EventHandler<LiveStreamStatusChangedEventArgs> LiveStreamStatusChanged;
        event EventHandler<LiveStreamProgressChangedEventArgs> LiveStreamProgressChanged;
    }
}
