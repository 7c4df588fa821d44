using QuadeTra.LiveStats.DataContracts;

namespace QuadeTra.LiveStats.DataWarehouse.LiveStream;

/// <summary>
/// Interface which provides methods to connect and disconnect live stream publishment.
/// It also exposes an event which must be raised whenever publishment status changes (i.e. connected, connecting, disconnected).
/// </summary>
public interface ILiveStreamController
{
    /// <summary>
    /// Establishes live stream connection.
    /// </summary>
    /// <param name="fixtureId">Fixture Id.</param>
    void Connect(string fixtureId);

    /// <summary>
    /// Terminates live stream connection.
    /// </summary>
    /// <param name="fixtureId">Fixture Id.</param>
    void Disconnect(string fixtureId);

    /// <summary>
    /// Changes port number and reconnects immediately if there is an established connection.
    /// </summary>
    /// <param name="portNumber">New port number.</param>
    void ChangePort(int portNumber);

    /// <summary>
    /// Submits more data published to the fixture. It doesn not interfere with the live publishing.
    /// 
    /// It should only be called after the fixture is over until it gets closed in the DWH.
    /// </summary>
    /// <param name="fixtureId">Id of the fixture to submit data for.</param>
    /// <returns>Task submitting data to the fixture.</returns>
    Task SubmitPostGameEdits(string fixtureId);

    /// <summary>
    /// Indicates whether data editing already started (full submit or post game edits).
    /// </summary>
    bool IsSubmitPostGameEditsInProgress { get; }

    /// <summary>
    /// Returns the current publish progress for the given fixture.
    /// </summary>
    LiveStreamProgress GetPublishProgress(string fixtureId);

    /// <summary>
    /// Raised whenever livestream status changes.
    /// The event handlers must process the event arguments quickly to avoid losing further events.
    /// </summary>
    event EventHandler<LiveStreamStatusChangedEventArgs> LiveStreamStatusChanged;

    /// <summary>
    /// Raised whenever livestream progress changes.
    /// The event handlers must process the event arguments quickly to avoid losing further events.
    /// </summary>
    event EventHandler<LiveStreamProgressChangedEventArgs> LiveStreamProgressChanged;
}
