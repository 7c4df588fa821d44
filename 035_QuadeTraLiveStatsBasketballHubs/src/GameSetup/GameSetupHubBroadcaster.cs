/*
 * Pushes game setup and pre-match test updates to connected SignalR clients. The constructor
 * subscribes to the aggregator's StateChanged event and the test runner's TestsStateChanged event,
 * and Dispose removes both handlers. Callers can also push player lists and refreshed setups
 * directly through the two Notify methods. Each test-state change is forwarded to clients as the
 * full test list. Once no test is Executing, the last Executed test first has its Data replaced
 * with a localized message.
 */
using System;
using System.Linq;
using QuadeTra.LiveStats.Aggregation;
using QuadeTra.LiveStats.Basketball.Hubs.GameSetup.TeamInfo;
using QuadeTra.LiveStats.Hubs;
using QuadeTra.LiveStats.PreMatchTests;
using QuadeTra.LiveStats.Utils;
using Microsoft.AspNetCore.SignalR;

namespace QuadeTra.LiveStats.Basketball.Hubs.GameSetup
{
    /// <summary>
    /// Must be disposed to detach its handlers. Otherwise the event sources keep this instance
    /// reachable and it keeps invoking clients.
    /// </summary>
    public sealed class GameSetupHubBroadcaster : HubBroadcaster<GameSetupHub, IGameSetupHubClient>, IGameSetupClientNotifier, IDisposable
    {
        private readonly IReadModelAggregator<ViewModelAggregatedValueWrapper<GameSetupViewModel>> _aggregator;
        private readonly IPreMatchTestsRunner _preMatchTestsRunner;

        public GameSetupHubBroadcaster(IHubContext<GameSetupHub, IGameSetupHubClient> context,
            IReadModelAggregator<ViewModelAggregatedValueWrapper<GameSetupViewModel>> aggregator,
            IPreMatchTestsRunner preMatchTestsRunner)
            : base(context)
        {
            _aggregator = aggregator;
            _preMatchTestsRunner = preMatchTestsRunner;

            // These subscriptions are undone only in Dispose, which must remove the same handler
            // instances.
            aggregator.StateChanged += HandleStateChanged;
            _preMatchTestsRunner.TestsStateChanged += PreMatchTestsRunnerOnTestsStateChanged;
        }

        public void NotifyPrematchPlayersUpdated(string fixtureId,
            PlayerViewModel[] team1Players,
            PlayerViewModel[] team2Players,
            Guid correlationId)
        {
            CallOnClients(client => client.OnPrematchPlayersUpdated(correlationId.ToString(),
                fixtureId,
                team1Players,
                team2Players));
        }

        public void NotifyGameSetupRefreshed(string fixtureId, GameSetupViewModel gameSetup, Guid correlationId)
        {
            // Only the correlation id and the setup reach clients. It is the same client callback
            // HandleStateChanged uses, so direct and aggregator-driven refreshes arrive
            // identically.
            CallOnClients(client => client.OnGameSetupRefreshed(correlationId.ToString(), gameSetup));
        }

        private void PreMatchTestsRunnerOnTestsStateChanged(object sender, TestsStateChangedEventArgs e)
        {
            // Mapping waits until nothing is Executing. For example, with tests [Executed,
            // Executing] nothing is mapped yet; once both are Executed, the later one in the list
            // is picked.
            var isAnyTestRunning = e.Tests.Any(x => x.State == TestState.Executing);
            var failedTest = e.Tests.LastOrDefault(x => x.State == TestState.Executed);
            
            if (!isAnyTestRunning && failedTest != null)
            {
                // MapTestMessage changes the Test object held in e.Tests, so the list sent below
                // already carries the new Data.
                MapTestMessage(failedTest);
            }
            
            // Clients receive the list on every change, whether or not a message was mapped.
            CallOnClients(client => client.OnPreMatchTestsUpdated(e.FixtureId, e.Tests));
        }

        private void HandleStateChanged(object sender, ReadModelChangedEventArgs<ViewModelAggregatedValueWrapper<GameSetupViewModel>> e)
        {
            // Sends only the inner ViewModel of the aggregated wrapper, tagged with the event's
            // correlation id.
            CallOnClients(client => client.OnGameSetupRefreshed(e.CorrelationId.ToString(), e.ReadModel.ViewModel));
        }

        public void Dispose()
        {
            _aggregator.StateChanged -= HandleStateChanged;
            _preMatchTestsRunner.TestsStateChanged -= PreMatchTestsRunnerOnTestsStateChanged;
        }

        private void MapTestMessage(Test test)
        {
            // NotExecuted and Executing leave Data untouched. Any other state falls through to a
            // message chosen by test type.
            switch (test.State)
            {
                case TestState.NotExecuted:
                case TestState.Executing:
                    return;
                default:
                    
                    switch (test.Type)
                    {
                        case TestType.InternetConnectivity:
                            test.Data = test.Passed ? Properties.Resources.Prematch_test_internet_connectivity_passed : Properties.Resources.Prematch_test_internet_connectivity_failed;
                            break;
                        case TestType.DateAndTime:
                            test.Data = test.Passed ? Properties.Resources.Prematch_test_date_and_time_passed : Properties.Resources.Prematch_test_date_and_time_failed;
                            break;
                        case TestType.LiveStream:
                            // The "port" value is only read for a passed GameStream test, since
                            // the failed message does not use it.
                            test.Data = test.Passed ? string.Format(Properties.Resources.Prematch_test_live_stream_passed, test.Values["port"]) : Properties.Resources.Prematch_test_live_stream_failed;
                            break;
                        case TestType.TvFeed:
                            test.Data = test.Passed ? Properties.Resources.Prematch_test_tv_feed_passed : Properties.Resources.Prematch_test_tv_feed_failed;
                            break;
                        case TestType.PowerStatus:
                            // The message reflects the runner's current power source, not Passed.
                            // An unlisted enum value gets the same text as Unknown.
                            var powerSource = _preMatchTestsRunner.GetPowerSource();
                            test.Data = powerSource switch
                            {
                                Utils.PowerManagement.PowerSource.Unknown => Properties.Resources.Prematch_test_power_status_power_source_unknown,
                                Utils.PowerManagement.PowerSource.Ac => Properties.Resources.Prematch_test_power_status_power_source_ac,
                                Utils.PowerManagement.PowerSource.Battery => Properties.Resources.Prematch_test_power_status_power_source_battery,
                                _ => Properties.Resources.Prematch_test_power_status_power_source_unknown
                            };
                            break;
                        case TestType.ScreenResolution:
                            // For this type and the next three, a passed test keeps the Data it
                            // already carries; only a failure replaces it with a fixed message.
                            test.Data = test.Passed ? test.Data : Properties.Resources.Prematch_test_screen_resolution;
                            break;
                        case TestType.OperatingSystemVersion:
                            test.Data = test.Passed ? test.Data : Properties.Resources.Prematch_test_os_version_failed;
                            break;
                        case TestType.Memory:
                            test.Data = test.Passed ? test.Data : Properties.Resources.Prematch_test_memory_failed;
                            break;
                        case TestType.FreeDiskSpace:
                            test.Data = test.Passed ? test.Data : Properties.Resources.Prematch_test_free_disk_space_failed;
                            break;
                        case TestType.RemoteDataHeartbeat:
                            // Unlike the four types above, both outcomes here overwrite Data with
                            // a fixed message.
                            test.Data = test.Passed ? Properties.Resources.Prematch_test_heartbeat_passed : Properties.Resources.Prematch_test_heartbeat_failed;
                            break;
                        // These three types keep their existing Data whether they passed or
                        // failed.
                        case TestType.DownloadSpeed:
                        case TestType.UploadSpeed:
                        case TestType.BatteryStatus:
                            break;
                        default:
                            // Any other type has its Data overwritten with the generic
                            // unknown-result text.
                            test.Data = Properties.Resources.Prematch_test_result_unknown;
                            break;
                    }
                    break;
            }
        }
    }
}
