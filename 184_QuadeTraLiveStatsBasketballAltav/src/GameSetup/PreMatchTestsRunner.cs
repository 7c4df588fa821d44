/*
 * Runs a fixed set of pre-match system diagnostics for each fixture id and reports progress
 * through the TestsStateChanged event. RunTests creates or reuses a suite for the fixture under a
 * lock on the shared suite dictionary. It then walks the suite's tests on a thread-pool task,
 * marking each one Executing and then Executed and raising the event around each check. Each check
 * blocks on a client, power or feed dependency and writes its Passed flag and Data text into the
 * shared Test object. CancelTestsRun stops a run between tests, and GetTests returns the stored
 * suite's tests, or a fresh unrun set when the fixture has none.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using QuadeTra.Logging;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.PreMatchTests;
using QuadeTra.LiveStats.Basketball.Altavel.DataWareHouse;
using QuadeTra.LiveStats.Basketball.Altavel.TvFeed.Listeners;
using QuadeTra.LiveStats.Core.Extensions;
using QuadeTra.LiveStats.Utils.PowerManagement;

namespace QuadeTra.LiveStats.Basketball.Altavel.Hubs.GameSetup
{
    /// <inheritdoc />
    public class PreMatchTestsRunner : IPreMatchTestsRunner
    {
        private static readonly ILogger Logger = LoggerManager.GetLogger<IPreMatchTestsRunner>();

        private readonly IPowerSupplyStatusProvider powerSupplyStatusProvider;
        private readonly IDataWareHouseClient dwhClient;
        private readonly ITvFeedListener tvFeedListiner;

        /// <summary>
        /// Holds one suite per fixture id, added on the first run and never removed, so results
        /// stay readable after a run ends. The dictionary is also the lock for every suite's state
        /// across RunTests, CancelTestsRun and GetTests.
        /// </summary>
        private readonly Dictionary<string, TestSuite> testSuites;

        public PreMatchTestsRunner(
            IPowerSupplyStatusProvider powerSupplyStatusProvider,
            IDataWareHouseClient dwhClient,
            ITvFeedListener tvFeedListiner)
        {
            this.powerSupplyStatusProvider = powerSupplyStatusProvider;
            this.dwhClient = dwhClient;
            this.tvFeedListiner = tvFeedListiner;
            this.testSuites = new Dictionary<string, TestSuite>();
        }

        /// <inheritdoc />
        public event EventHandler<PreMatchTestsStatusUpdatedEventArgs> TestsStateChanged;

        /// <inheritdoc />
        public Test[] GetTests(string fixtureId)
        {
            lock (this.testSuites)
            {
                // Returns the stored suite's live array, so a caller sees the same Test objects
                // that a run in progress is updating.
                if (this.testSuites.TryGetValue(fixtureId, out TestSuite activeSuite))
                {
                    return activeSuite.Tests;
                }
            }

            // With no stored suite, a throwaway suite supplies one untouched test per TestType. It
            // is not added to the dictionary, so it never runs.
            var suite = new TestSuite();
            suite.Init();

            return suite.Tests;
        }

        /// <inheritdoc />
        public async Task RunTests(string fixtureId, bool includeInternetSpeedMeasurements)
        {
            TestSuite suite;

            lock (this.testSuites)
            {
                // Check if already running
                if (this.testSuites.TryGetValue(fixtureId, out suite))
                {
                    // A second call during a run returns at once, and its task completes without
                    // waiting for the first run to finish.
                    if (suite.IsRunning)
                    {
                        return;
                    }
                }
                else
                {
                    // The same suite object is reused across runs of a fixture; Init only replaces
                    // its contents.
                    suite = new TestSuite();
                    this.testSuites.Add(fixtureId, suite);
                }

                // Initiate test suite if it is new or the previous one was cancelled or completed.
                // This is done under the lock, so no other call sees the suite half set up.
                suite.Init();
            }

            // The token is taken now so this run keeps checking its own source, even if a later
            // RunTests replaces CancellationSource through Init.
            CancellationToken cancelToken = suite.CancellationSource.Token;
            // The checks block on task results, so the loop runs on the thread pool. The token
            // passed here only stops a run whose cancel was requested before the task starts.
            await Task.Run(() =>
                {
                    Logger.Notice("System diagnostic tests run has started for fixture id: {0}", fixtureId);
                    foreach (Test test in suite.Tests)
                    {
                        // Cancellation is checked only between tests, so a check already in
                        // progress completes and its result is kept.
                        if (cancelToken.IsCancellationRequested)
                        {
                            Logger.Notice("System diagnostic tests run was canceled for fixture id: {0}", fixtureId);
                            return;
                        }

                        if (!includeInternetSpeedMeasurements && test.Type.In(TestType.DownloadSpeed, TestType.UploadSpeed))
                        {
                            // A skipped test raises no events and keeps the state Init gave it.
                            continue;
                        }

                        test.State = TestState.Executing;
                        // Both events carry the suite's whole test array rather than the single
                        // test that changed.
                        this.TestsStateChanged?.Invoke(
                            this,
                            new PreMatchTestsStatusUpdatedEventArgs(fixtureId, suite.Tests));
                        try
                        {
                            switch (test.Type)
                            {
                                case TestType.InternetConnectivity:
                                    this.CheckInternetConnectivity(test);
                                    break;
                                case TestType.DownloadSpeed:
                                    this.CheckDownloadSpeed(test);
                                    break;
                                case TestType.UploadSpeed:
                                    this.CheckUploadSpeed(test);
                                    break;
                                case TestType.DateAndTime:
                                    this.CheckDateAndTime(test);
                                    break;
                                case TestType.PowerStatus:
                                    this.CheckPowerSource(test);
                                    break;
                                case TestType.BatteryStatus:
                                    this.CheckBatteryStatus(test);
                                    break;
                                case TestType.TvFeed:
                                    this.CheckTvFeedConnectivity(test);
                                    break;
                                case TestType.LiveStream:
                                    this.CheckLiveStreamConnectivity(test);
                                    break;
                                default:
                                    throw new NotSupportedException($"Test {test.Type} is not supported.");
                            }
                        }
                        catch (Exception ex)
                        {
                            // Any failure, including the NotSupportedException for an unknown
                            // type, marks the test failed and stores the exception message as
                            // Data. Failures from the blocking .Result calls arrive as
                            // AggregateException, so Data holds that wrapper's message.
                            test.Passed = false;
                            test.Data = ex.Message;
                        }

                        test.State = TestState.Executed;
                        // StringEnumConverter writes Type and State as names rather than numbers
                        // in the log line.
                        Logger.Notice(
                            "System diagnostic test for fixture id {0} was executed: {1}",
                            fixtureId,
                            JsonConvert.SerializeObject(test, new StringEnumConverter()));
                        this.TestsStateChanged?.Invoke(
                            this,
                            new PreMatchTestsStatusUpdatedEventArgs(fixtureId, suite.Tests));
                    }

                    // IsFinished is read by IsRunning under this same lock in the other methods.
                    lock (this.testSuites)
                    {
                        // After a cancel the suite may already belong to a newer run; it is left alone.
                        if (!cancelToken.IsCancellationRequested)
                        {
                            suite.IsFinished = true;
                        }
                    }
                },
                cancelToken);
        }

        /// <inheritdoc />
        public void CancelTestsRun(string fixtureId)
        {
            lock (this.testSuites)
            {
                // Cancelling leaves the suite in the dictionary, so GetTests still returns the
                // results gathered before the cancel.
                if (this.testSuites.TryGetValue(fixtureId, out TestSuite activeSuite) && activeSuite.IsRunning)
                {
                    activeSuite.CancellationSource.Cancel();
                }
            }
        }

        private void CheckInternetConnectivity(Test test)
        {
            // Comparing with true turns a missing client into a failed test instead of a null
            // result.
            test.Passed = this.dwhClient?.CheckInternetConnectionIsAvailable().Result == true;
        }

        private void CheckDownloadSpeed(Test test)
        {
            var result = 0d;
            if (this.dwhClient != null)
            {
                result = this.dwhClient.CalculateDownloadSpeed().Result;
            }

            // Only a positive speed passes. For example, 12.3456 becomes Data "12.35 Mbps", while
            // a missing client gives "0.00 Mbps" and fails. N2 uses the current culture's
            // separators.
            test.Passed = result > 0;
            test.Data = result.ToString("N2") + " Mbps";
        }

        private void CheckUploadSpeed(Test test)
        {
            var result = 0d;
            if (this.dwhClient != null)
            {
                result = this.dwhClient.CalculateUploadSpeed().Result;
            }

            // Follows the same pass rule and formatting as the download check.
            test.Passed = result > 0;
            test.Data = result.ToString("N2") + " Mbps";
        }

        private void CheckDateAndTime(Test test)
        {
            var syncTime = this.dwhClient?.GetServerDateTimeUtc().Result;
            var localTime = DateTime.UtcNow;

            // Null means there is no client or no server time, which fails the test and leaves
            // Data unset.
            if (syncTime == null)
            {
                test.Passed = false;
                return;
            }

            var diffSeconds = (syncTime.Value - localTime).TotalSeconds;
            // The difference must be strictly under 30 seconds either way. A server clock 25
            // seconds ahead passes, while one 30 seconds behind gives -30 and fails.
            test.Passed = Math.Abs(diffSeconds) < 30; // Up to 30 seconds difference is allowed
        }

        private void CheckPowerSource(Test test)
        {
            if (this.powerSupplyStatusProvider != null)
            {
                // Only AC passes. An enum value outside these three cases throws, and RunTests
                // records that as a failed test with the exception message.
                switch (this.powerSupplyStatusProvider.Status.PowerSource)
                {
                    case PowerSource.Ac:
                        test.Data = "AC";
                        test.Passed = true;
                        break;
                    case PowerSource.Battery:
                        test.Passed = false;
                        test.Data = "Battery";
                        break;
                    case PowerSource.Unknown:
                        test.Passed = false;
                        test.Data = "Unknown";
                        break;
                    default:
                        throw new NotSupportedException(
                            $"Power source type {this.powerSupplyStatusProvider.Status.PowerSource} is not supported.");
                }
            }
            else
            {
                test.Passed = false;
                test.Data = "Unknown";
            }
        }

        private void CheckBatteryStatus(Test test)
        {
            if (this.powerSupplyStatusProvider != null)
            {
                // The 50 percent bound is inclusive: 50 gives Passed true and Data "50%", while 49
                // fails.
                test.Passed = this.powerSupplyStatusProvider.Status.RemainingBatteryChargePercent >= 50;
                test.Data = $"{this.powerSupplyStatusProvider.Status.RemainingBatteryChargePercent}%";
            }
            else
            {
                // Without a provider, Data is left as it was.
                test.Passed = false;
            }
        }

        private void CheckTvFeedConnectivity(Test test)
        {
            // The test fails both when no listener is present and when it is not listening.
            test.Passed = this.tvFeedListiner?.Listening == true;
        }

        private void CheckLiveStreamConnectivity(Test test)
        {
            // Blocks on the client's task; any exception here is caught by RunTests and turns into
            // a failed test.
            test.Passed = this.dwhClient.CheckConnectionToLivestream().Result;
        }

        /// <summary>
        /// Holds one fixture's test list and the cancellation state of its latest run.
        /// </summary>
        private class TestSuite
        {
            public Test[] Tests { get; private set; }

            /// <summary>
            /// A suite counts as running from Init until its run finishes, unless a cancel was
            /// requested, so a cancelled or finished suite can be restarted by RunTests.
            /// </summary>
            public bool IsRunning => !this.CancellationSource.IsCancellationRequested && !this.IsFinished;

            public bool IsFinished { get; set; }

            public CancellationTokenSource CancellationSource { get; private set; }

            /// <summary>
            /// Disposes the previous run's source before making a new one and clears IsFinished. It
            /// then builds a new Test per TestType value in the order Enum.GetValues returns them,
            /// sorted by underlying value, which also sets the order in which RunTests executes
            /// them.
            /// </summary>
            public void Init()
            {
                if (this.CancellationSource != null)
                {
                    this.CancellationSource.Dispose();
                    this.CancellationSource = null;
                }

                this.CancellationSource = new CancellationTokenSource();
                this.IsFinished = false;

                this.Tests = Enum.GetValues(typeof(TestType))
                    .Cast<TestType>()
                    .Select(type => new Test { Type = type })
                    .ToArray();
            }
        }
    }
}
