using System;
using QuadeTra.LiveStats.InVenueFeed.Clients;
using QuadeTra.LiveStats.PreMatchTests;

namespace QuadeTra.LiveStats.Football.DesktopApp.Infrastructure
{
    /// <summary>
    /// The source the pre-match test runner and the in-venue feed client manager listen to for a
    /// game's tests being reset and its feed being stopped. The football game lifecycle manager and
    /// in-venue feed hub reset the tests and stop the feed on the runner, listener and client
    /// manager themselves, so nothing is signalled here.
    /// </summary>
    public sealed class GameLifecycleSignals : IPreMatchTestsRunnerHandler, IInVenueFeedStateService
    {
        public event EventHandler<PreMatchTestsEventArgs> PreMatchTestsReset
        {
            add { }
            remove { }
        }

        public event EventHandler<InVenueFeedStateEventArgs> InVenueFeedStopped
        {
            add { }
            remove { }
        }
    }
}
