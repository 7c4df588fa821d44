/*
 * Keeps one suite of diagnostic test executors per fixture id and runs a suite's tests one after
 * another under a per-run cancellation source that also times out. GetOrCreateTests must be called
 * for a fixture before RunTests, which otherwise throws. The State array it returns holds the same
 * Test objects the executors update, so callers see results as they arrive. The dictionary doubles
 * as the lock around creating, finding, cancelling and removing suites, while the tests themselves
 * run outside it. CancelTestsRun and ResetTests cancel a live run; the handler's reset event also
 * reaches ResetTests, and Dispose detaches from that event.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

using QuadeTra.LiveStats.Configuration.System;
using QuadeTra.LiveStats.DataPlatform;
using QuadeTra.LiveStats.DataWarehouse.RestClients;
using QuadeTra.LiveStats.InVenueFeed.Listeners;
using QuadeTra.LiveStats.RemoteData.Heartbeat.Interfaces;
using QuadeTra.LiveStats.Utils.PowerManagement;
using QuadeTra.Logging;

using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace QuadeTra.LiveStats.PreMatchTests.Runners;

public sealed class PreMatchTestsRunner : IPreMatchTestsRunner, IDisposable
{
    private static readonly ILogger _logger = LoggerManager.GetLogger<IPreMatchTestsRunner>();

    /// <summary>
    /// Keyed by fixture id, and also used as the lock around all access to the map.
    /// </summary>
    private readonly Dictionary<string, TestSuite> _testSuites = new();

    private readonly IPreMatchTestsRunnerHandler _preMatchTestsRunnerHandler;
    private readonly IPowerSupplyStatusProvider _powerSupplyStatusProvider;
    private readonly IPreMatchTestClient _preMatchTestClient;
    private readonly ILiveStreamHealthCheckClient _liveStreamHealthCheckClient;
    private readonly IInVenueFeedListenerStatus _inVenueFeedListenerStatus;
    private readonly ISystemInformationProvider _systemInformationProvider;
    private readonly IHeartbeatConnectivityService _heartbeatConnectivityService;
    private readonly IDataPlatformConnectivityService _dataPlatformConnectivityService;
    /// <summary>
    /// How long a run may last before its token cancels itself; this is two minutes unless the
    /// caller supplies a value.
    /// </summary>
    private readonly TimeSpan _runnerTimeout;

    /// <summary>
    /// Raised synchronously inside RunTests before and after each test with the whole suite state,
    /// so a slow handler delays the next test.
    /// </summary>
    public event EventHandler<TestsStateChangedEventArgs> TestsStateChanged;

    public PreMatchTestsRunner(
        IPreMatchTestsRunnerHandler preMatchTestsRunnerHandler,
        IPowerSupplyStatusProvider powerSupplyStatusProvider,
        IPreMatchTestClient preMatchTestClient,
        ILiveStreamHealthCheckClient liveStreamHealthCheckClient,
        IInVenueFeedListenerStatus inVenueFeedListenerStatus,
        ISystemInformationProvider systemInformationProvider,
        IHeartbeatConnectivityService heartbeatConnectivityService = null,
        IDataPlatformConnectivityService dataPlatformConnectivityService = null,
        TimeSpan? runnerTimeout = null)
    {
        _preMatchTestsRunnerHandler = preMatchTestsRunnerHandler;
        _powerSupplyStatusProvider = powerSupplyStatusProvider;
        _preMatchTestClient = preMatchTestClient;
        _liveStreamHealthCheckClient = liveStreamHealthCheckClient;
        _inVenueFeedListenerStatus = inVenueFeedListenerStatus;
        _systemInformationProvider = systemInformationProvider;
        _heartbeatConnectivityService = heartbeatConnectivityService;
        _dataPlatformConnectivityService = dataPlatformConnectivityService;
        _runnerTimeout = runnerTimeout ?? TimeSpan.FromMinutes(2);

        // The handler is dereferenced here, so it must not be null; Dispose removes this
        // subscription.
        _preMatchTestsRunnerHandler.PreMatchTestsReset += OnPreMatchTestsReset;
    }

    /// <summary>
    /// Lets a caller supply the suite map; through the chained constructor the data platform
    /// service stays null and the timeout defaults to two minutes.
    /// </summary>
    internal PreMatchTestsRunner(
        IPreMatchTestsRunnerHandler preMatchTestsRunnerHandler,
        IPowerSupplyStatusProvider powerSupplyStatusProvider,
        IPreMatchTestClient preMatchTestClient,
        ILiveStreamHealthCheckClient liveStreamHealthCheckClient,
        IInVenueFeedListenerStatus inVenueFeedListenerStatus,
        ISystemInformationProvider systemInformationProvider,
        IHeartbeatConnectivityService heartbeatConnectivityService,
        Dictionary<string, TestSuite> testSuites)
        : this(preMatchTestsRunnerHandler,
            powerSupplyStatusProvider,
            preMatchTestClient,
            liveStreamHealthCheckClient,
            inVenueFeedListenerStatus,
            systemInformationProvider,
            heartbeatConnectivityService)
    {
        // Replaces the dictionary that the field initializer created, so the supplied map also
        // becomes the lock object.
        _testSuites = testSuites;
    }

    /// <summary>
    /// An existing suite is returned unchanged and createSettings is then ignored, so choosing a
    /// different set of tests requires ResetTests first.
    /// </summary>
    public Test[] GetOrCreateTests(string fixtureId, PreMatchTestsSettings createSettings = null)
    {
        lock (_testSuites)
        {
            if (_testSuites.TryGetValue(fixtureId, out var testExecutors))
            {
                return testExecutors.State;
            }

            // When no settings are given, every boolean option is true and the last two arguments
            // are null.
            createSettings ??= new PreMatchTestsSettings(true, true, true, true, true,
                true, true, true, true, true, true, true,
                null, null);

            var suite = new TestSuite(this, createSettings);
            _testSuites[fixtureId] = suite;

            return suite.State;
        }
    }

    public PowerSource GetPowerSource()
    {
        // Falls back to the default PowerSource value when the provider or its Status is null.
        return _powerSupplyStatusProvider?.Status?.PowerSource ?? default;
    }

    /// <summary>
    /// Returns when every test has run, when the run is cancelled or when the timeout fires; a test
    /// that throws is marked failed with the exception message and the loop moves on.
    /// </summary>
    public async Task RunTests(string fixtureId, Guid correlationId)
    {
        TestSuite suite;
        CancellationTokenSource runSource;

        lock (_testSuites)
        {
            if (!_testSuites.TryGetValue(fixtureId, out suite))
            {
                var message = "Tests are not initialized for fixture " + fixtureId;
                _logger.Info(message);
                throw new InvalidOperationException(message);
            }

            // A run already in progress for this fixture is cancelled first, so only the newest
            // run continues; the older one stops at its next check of its own token.
            CancelTestRunIfAny(suite);

            // This source is created while the lock is held, so it replaces the one just
            // cancelled.
            runSource = new CancellationTokenSource(_runnerTimeout);
            suite.CancellationSource = runSource;
        }

        // The source is disposed when the run ends, and the block below first clears the suite's
        // reference to it unless a newer run has already replaced it.
        using (runSource)
        {
            var fixtureCancellationToken = runSource.Token;

            _logger.Info("System diagnostic tests run has started for fixture {0}. Request ID: {1}.", fixtureId, correlationId);

            foreach (var test in suite.Tests)
            {
                // Checked only between tests; tests skipped by the break keep the state they had
                // before this run.
                if (fixtureCancellationToken.IsCancellationRequested)
                {
                    _logger.Info("System diagnostic tests run has been canceled for fixture id: {0}", fixtureId);

                    break;
                }

                // Marking the test Executing before the first event is also what makes IsRunning
                // true for this suite.
                test.State.State = TestState.Executing;
                TestsStateChanged?.Invoke(this, new TestsStateChangedEventArgs(fixtureId, correlationId, suite.State));

                try
                {
                    // Cancellation inside a test surfaces here as an exception, so a cancelled or
                    // timed-out test is recorded as failed with the cancellation message before
                    // the loop stops.
                    await test.Execute(fixtureCancellationToken);
                }
                catch (Exception e)
                {
                    test.State.Passed = false;
                    test.State.Data = e.Message;
                }

                test.State.State = TestState.Executed;

                // StringEnumConverter writes enum values by name in the log entry.
                _logger.Notice("System diagnostic test for fixture {0} was executed: {1}", fixtureId,
                    JsonConvert.SerializeObject(test, new StringEnumConverter()));

                TestsStateChanged?.Invoke(this, new TestsStateChangedEventArgs(fixtureId, correlationId, suite.State));
            }

            // Clears the source only if it still belongs to this run, because a newer RunTests may
            // have installed its own source and that one must stay in place so it can be
            // cancelled.
            lock (_testSuites)
            {
                if (ReferenceEquals(suite.CancellationSource, runSource))
                {
                    suite.CancellationSource = null;
                }
            }
        }
    }

    /// <summary>
    /// Cancels a live run but keeps the suite, so RunTests can start it again.
    /// </summary>
    public void CancelTestsRun(string fixtureId)
    {
        _logger.Info("System diagnostic tests cancellation requested. Fixture ID: {0}", fixtureId);

        lock (_testSuites)
        {
            CancelTestRunIfAny(fixtureId);
        }
    }

    /// <summary>
    /// After removal, RunTests throws for this fixture until GetOrCreateTests builds a new suite; a
    /// run already in progress keeps its own reference to the suite and is stopped only by the
    /// cancel before it.
    /// </summary>
    public void ResetTests(string fixtureId)
    {
        _logger.Info("Removing system diagnostic tests. Fixture ID: {0}", fixtureId);

        lock (_testSuites)
        {
            CancelTestRunIfAny(fixtureId);
            _testSuites.Remove(fixtureId);
        }
    }

    /// <summary>
    /// Must be called while holding the _testSuites lock; an unknown fixture id is ignored.
    /// </summary>
    private void CancelTestRunIfAny(string fixtureId)
    {
        if (_testSuites.TryGetValue(fixtureId, out var testExecutors) && testExecutors.IsRunning)
        {
            testExecutors.CancellationSource?.Cancel();
        }
    }

    /// <summary>
    /// Cancels only when IsRunning holds, that is, when the source is not yet cancelled and some
    /// test is Executing.
    /// </summary>
    private static void CancelTestRunIfAny(TestSuite suite)
    {
        if (suite.IsRunning)
        {
            suite.CancellationSource?.Cancel();
        }
    }

    public void Dispose()
    {
        _preMatchTestsRunnerHandler.PreMatchTestsReset -= OnPreMatchTestsReset;
    }

    /// <summary>
    /// Reset requests from the handler go through ResetTests, so they cancel the fixture's run and
    /// remove its suite.
    /// </summary>
    private void OnPreMatchTestsReset(object sender, PreMatchTestsEventArgs args)
    {
        ResetTests(args.FixtureId);
    }

    /// <summary>
    /// Holds the executors chosen by the settings, their shared state objects and the cancellation
    /// source of the current run.
    /// </summary>
    internal sealed class TestSuite
    {
        private CancellationTokenSource _cancellationSource;

        public Test[] State { get; }
        public IReadOnlyList<ITestExecutor> Tests { get; }
        /// <summary>
        /// True only while a current source exists, that source is not cancelled, and at least one
        /// test is in the Executing state.
        /// </summary>
        public bool IsRunning =>
            CancellationSource?.IsCancellationRequested == false &&
            Tests.Any(t => t.State.State == TestState.Executing);

        public CancellationTokenSource CancellationSource
        {
            // CompareExchange with null for both values is an atomic read with a full fence, and
            // Exchange is an atomic write, so runs and cancel calls on different threads see the
            // latest source.
            get => Interlocked.CompareExchange(ref _cancellationSource, null, null);
            set => Interlocked.Exchange(ref _cancellationSource, value);
        }

        /// <summary>
        /// The order tests are added here is the order they run in, from power source and battery
        /// through to the remote data heartbeat and data platform checks.
        /// </summary>
        public TestSuite(PreMatchTestsRunner runner, PreMatchTestsSettings settings)
        {
            var tests = new List<ITestExecutor>();
            if (settings.RunPowerSourceTest)
            {
                tests.Add(new PowerSourceTest(runner._powerSupplyStatusProvider));
            }

            if (settings.RunBatteryStatusTest)
            {
                tests.Add(new BatteryStatusTest(runner._powerSupplyStatusProvider));
            }

            if (settings.RunInVenueFeedConnectivityTest)
            {
                tests.Add(new InVenueFeedConnectivityTest(runner._inVenueFeedListenerStatus));
            }

            if (settings.RunInternetConnectivityTest)
            {
                tests.Add(new InternetConnectivityTest(runner._preMatchTestClient));
            }

            if (settings.RunDateAndTimeTest)
            {
                tests.Add(new DateAndTimeTest(runner._preMatchTestClient));
            }

            if (settings.RunLiveStreamConnectivityTest)
            {
                tests.Add(new LiveStreamConnectivityTest(runner._liveStreamHealthCheckClient));
            }

            if (settings.RunDownloadSpeedTest)
            {
                tests.Add(new DownloadSpeedTest(runner._preMatchTestClient));
            }

            if (settings.RunUploadSpeedTest)
            {
                tests.Add(new UploadSpeedTest(runner._preMatchTestClient));
            }

            if (settings.RunScreenResolutionTest)
            {
                tests.Add(new ScreenResolutionTest(runner._systemInformationProvider));
            }

            if (settings.RunFreeDiskSpaceTest)
            {
                tests.Add(new FreeDiskSpaceTest(runner._systemInformationProvider));
            }

            if (settings.RunMemoryTest)
            {
                tests.Add(new MemoryTest(runner._systemInformationProvider));
            }

            if (settings.RunOperatingSystemTest)
            {
                tests.Add(new OperatingSystemTest(runner._systemInformationProvider));
            }

            // Added only when its settings exist, the run flag is true and a fixture id is given;
            // the nullable sportId is passed through as is.
            if (settings.RemoteDataHeartbeatTestSettings is { RunRemoteDataHeartbeatTest: true, FixtureId: not null })
            {
                tests.Add(new RemoteDataHeartbeatConnectivityTest(settings.RemoteDataHeartbeatTestSettings.FixtureId, settings.RemoteDataHeartbeatTestSettings.sportId,
                    runner._heartbeatConnectivityService));
            }

            // The == true comparison also treats missing settings as not selected.
            if (settings.DataPlatformTestSettings?.Run() == true)
            {
                tests.Add(new DataPlatformConnectivityTest(
                    settings.DataPlatformTestSettings?.FixtureId,
                    runner._dataPlatformConnectivityService));
            }

            Tests = tests.ToArray();
            // Built after Tests, so each state entry lines up by index with its executor.
            State = Tests.Select(t => t.State).ToArray();
        }
    }
}
