/*
 * Contract for a component that connects and disconnects a live stream per fixture id, submits
 * post-game edits, changes its port, reports publish progress, and raises events when status or
 * progress changes.
 */
using System;

namespace QuadeTra.LiveStats.Basketball.Altavel.DataWarehouse.LiveStream
{
    public interface ILiveStreamController
    {
        void Connect( string fixtureId );

        void Disconnect( string fixtureId );
        
        void SubmitPostGameEdits( string fixtureId );

        void ChangePort( int portNumber );

        bool IsSubmitPostGameEditsInProgress { get; }

        LiveStreamProgress GetPublishProgress( string fixtureId );
        
        event EventHandler<LiveStreamStatusChangedEventArgs> LiveStreamStatusChanged;

        event EventHandler<LiveStreamProgressChangedEventArgs> LiveStreamProgressChanged;
    }

    /// <summary>
    /// Connection states that the controller can report.
    /// </summary>
    public enum LiveStreamStatus
    {
        Connected,
        Connecting,
        Disconnected,
        ConnectionFailure
    }
}
