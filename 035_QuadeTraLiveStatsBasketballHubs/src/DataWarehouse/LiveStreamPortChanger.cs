/*
 * Sets the live stream port from the result of the pre-match live stream test.
 * SetDefaultPortFromPreMatch does nothing when automatic change is disabled. Otherwise it finds
 * the fixture's LiveStream test and requires that the test passed, has finished executing and
 * reports an integer "port" value. Each failed check logs a message and returns, and a successful
 * one passes the port to SetDefaultPort. SetDefaultPort rejects ports outside the allowed list and
 * skips ports that are already configured. Otherwise it saves the port into the environment
 * configuration and then switches the live stream controller to it.
 */
using System;
using System.Linq;
using QuadeTra.LiveStats.Basketball.LocalStorage.Providers;
using QuadeTra.LiveStats.Configuration.Environments;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.DataWarehouse.LiveStream;
using QuadeTra.LiveStats.PreMatchTests;
using QuadeTra.Logging;

namespace QuadeTra.LiveStats.Basketball.Hubs.DataWarehouse
{
    public class LiveStreamPortChanger
    {
        private static readonly ILogger _logger = LoggerManager.GetLogger<LiveStreamPortChanger>();
        private readonly IPreMatchTestsRunner _preMatchTestsRunner;
        private readonly ILiveStreamController _controller;
        private readonly ILiveStatsEnvironment _environment;
        private readonly ISetupDataProvider _setupDataProvider;
        /// <summary>
        /// When false, SetDefaultPortFromPreMatch returns at once, but SetDefaultPort can still be
        /// called directly.
        /// </summary>
        private readonly bool _automaticPortChangeEnabled;
        /// <summary>
        /// The only ports SetDefaultPort accepts.
        /// </summary>
        private readonly int[] _allowedPorts; 

        public LiveStreamPortChanger(IPreMatchTestsRunner preMatchTestsRunner,
                                     ILiveStreamController controller,
                                     ILiveStatsEnvironment environment,
                                     ISetupDataProvider setupDataProvider,
                                     bool automaticPortChangeEnabled,
                                     int[] allowedPorts)
        {
            _preMatchTestsRunner = preMatchTestsRunner;
            _controller = controller;
            _environment = environment;
            _setupDataProvider = setupDataProvider;
            _automaticPortChangeEnabled = automaticPortChangeEnabled;
            _allowedPorts = allowedPorts;
        }

        public void SetDefaultPortFromPreMatch(string fixtureId)
        {
            if (!_automaticPortChangeEnabled)
            {
                _logger.Info("Automatic port change for live stream is disabled");
                return;
            }

            var setup = _setupDataProvider.Get(fixtureId);
            var preMatchTestsSettings = PreMatchTestsSettingsFactory.New(_environment.Configuration, setup);
            var allTests = _preMatchTestsRunner.GetOrCreateTests(fixtureId, preMatchTestsSettings);
            // SingleOrDefault throws when more than one LiveStream test exists; this happens
            // outside the try block below, so that exception reaches the caller.
            var liveStreamTest = allTests.SingleOrDefault(t => t.Type == TestType.LiveStream);
            if (liveStreamTest == null)
            {
                _logger.Error($"Could not set default port for game {fixtureId}. Port test not found");
                return;
            }

            // Passed is checked before State, so a failed test is logged as a notice, not as an
            // error.
            if (!liveStreamTest.Passed)
            {
                _logger.Notice($"LiveStream prematch test failed for game {fixtureId}");
                return;
            }

            if (liveStreamTest.State == TestState.NotExecuted || liveStreamTest.State == TestState.Executing)
            {
                _logger.Error($"Could not set default port for game {fixtureId}. Test not executed. State {liveStreamTest.State}");
                return;
            }

            // Test values are strings keyed by name; the port is read from the "port" entry.
            if (!liveStreamTest.Values.TryGetValue("port", out string stringPort))
            {
                _logger.Error($"Available port not found in prematch test values for game id {fixtureId}");
                return;
            }

            if (!int.TryParse(stringPort, out int port))
            {
                _logger.Error($"Available port a value of integer in prematch test values for game id {fixtureId}. Value {stringPort}");
                return;
            }

            // Only SetDefaultPort failures are caught here, including its ArgumentException for a
            // port outside the allowed list, so those are logged instead of thrown.
            try
            {
                _logger.Info($"Changing default port to {port}");
                SetDefaultPort(port);
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "Failed to change default live stream port for game " + fixtureId + ". Unhandled exception");
            }
        }

        public void SetDefaultPort(int port)
        {
            if (!port.In(_allowedPorts))
            {
                throw new ArgumentException("Port is not of the allowed values", nameof(port));
            }

            // For example, if 8080 is already configured and 8080 is requested, nothing is saved
            // and the controller is not called.
            if (_environment.Configuration.DataWareHouseLiveStreamPort == port)
            {
                _logger.Info($"Port {port} is already set as default for live stream.");
                return;
            }


            // Configuration is saved before the controller changes port, so if ChangePort throws,
            // the saved configuration already holds the new port.
            _environment.Configuration.DataWareHouseLiveStreamPort = port;
            _environment.SaveConfiguration();
            _logger.Info($"Default port changed in configuration to {port}");
            _controller.ChangePort(port);
            _logger.Info($"Default port changed for live stream contoller to {port}");
        }
    }
}
