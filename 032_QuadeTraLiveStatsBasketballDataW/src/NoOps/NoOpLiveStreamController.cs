/*
 * Provides an ILiveStreamController that does nothing. Connect, Disconnect and ChangePort ignore
 * their input, post-game submission completes at once, progress is always (0, 0), no submission
 * ever reports as in progress, and neither event is raised in this class.
 */
using System;
using System.Threading.Tasks;
using QuadeTra.LiveStats.DataWarehouse.LiveStream;

namespace QuadeTra.LiveStats.Basketball.DataWarehouse.NoOps;

public sealed class NoOpLiveStreamController : ILiveStreamController
{
    public void Connect(string fixtureId)
    {
    }

    public void Disconnect(string fixtureId)
    {
    }

    public void ChangePort(int portNumber)
    {
    }

    public Task SubmitPostGameEdits(string fixtureId) => Task.CompletedTask;

    /// <summary>
    /// Always reports zero progress, whatever the fixture id.
    /// </summary>
    public LiveStreamProgress GetPublishProgress(string fixtureId) => new(0, 0);

    public bool IsSubmitPostGameEditsInProgress => false;

    public event EventHandler<LiveStreamStatusChangedEventArgs>? LiveStreamStatusChanged;
    public event EventHandler<LiveStreamProgressChangedEventArgs>? LiveStreamProgressChanged;
}
