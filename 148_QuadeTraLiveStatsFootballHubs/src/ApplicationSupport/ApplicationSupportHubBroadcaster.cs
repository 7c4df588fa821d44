/*
 * Pushes pre-match test and power-supply changes from services to hub clients. The constructor
 * subscribes to TestsStateChanged and PowerSupplyStatusChanged. Each handler maps its event
 * arguments and calls the client interface through the base CallOnClients, and Dispose detaches
 * both handlers. Until Dispose runs, the providers keep a reference to this broadcaster and keep
 * invoking it.
 */
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Hubs;
using QuadeTra.LiveStats.Hubs.ApplicationSupport;
using QuadeTra.LiveStats.PreMatchTests;
using QuadeTra.LiveStats.Utils.PowerManagement;
using System;
using System.Linq;

using Microsoft.AspNetCore.SignalR;
using PowerSupplyStatus = QuadeTra.LiveStats.Hubs.ApplicationSupport.PowerSupplyStatus;

namespace QuadeTra.LiveStats.Football.Hubs.ApplicationSupport
{
    public class ApplicationSupportHubBroadcaster : HubBroadcaster<ApplicationSupportHub, IApplicationSupportHubClient>, IDisposable
    {
        private readonly IPowerSupplyStatusProvider _powerSupplyStatusProvider;
        private readonly IPreMatchTestsRunner _preMatchTestsRunner;

        public ApplicationSupportHubBroadcaster(IHubContext<ApplicationSupportHub, IApplicationSupportHubClient> context,
            IPowerSupplyStatusProvider powerSupplyStatusProvider,
            IPreMatchTestsRunner preMatchTestsRunner)
            : base(context)
        {
            Guard.ArgumentNotNull(powerSupplyStatusProvider, nameof(powerSupplyStatusProvider));
            Guard.ArgumentNotNull(preMatchTestsRunner, nameof(preMatchTestsRunner));

            _powerSupplyStatusProvider = powerSupplyStatusProvider;
            _preMatchTestsRunner = preMatchTestsRunner;

            // Handlers are attached only after both null guards pass, so a failed construction
            // leaves no subscription behind.
            powerSupplyStatusProvider.PowerSupplyStatusChanged += PowerSupplyStatusProvider_PowerSupplyStatusChanged;
            preMatchTestsRunner.TestsStateChanged += PreMatchTestsRunner_TestsStateChanged;
        }

        private void PreMatchTestsRunner_TestsStateChanged(object sender, TestsStateChangedEventArgs e)
        {
            // Each test passes through UpdateTestMessage, which returns it unchanged, so clients
            // receive the runner's own Test objects in a new array.
            CallOnClients(hubClient =>
                hubClient.OnPreMatchTestsUpdated(e.CorrelationId, e.FixtureId, e.Tests.Select(UpdateTestMessage).ToArray()));
        }

        private void PowerSupplyStatusProvider_PowerSupplyStatusChanged(object sender, PowerSupplyStatusChangedEventArgs e)
        {
            // A null status becomes a default PowerSupplyStatus, as in
            // ApplicationSupportHub.GetPowerSupplyStatus, so this handler never sends null.
            CallOnClients(hubClient => hubClient.OnPowerSupplyChanged(e.Status?.ToModel() ?? new PowerSupplyStatus()));
        }

        /// <summary>
        /// Unsubscribes the same handler methods attached in the constructor.
        /// </summary>
        public void Dispose()
        {
            _powerSupplyStatusProvider.PowerSupplyStatusChanged -= PowerSupplyStatusProvider_PowerSupplyStatusChanged;
            _preMatchTestsRunner.TestsStateChanged -= PreMatchTestsRunner_TestsStateChanged;
        }

        private static Test UpdateTestMessage(Test test)
        {
            return test;
        }
    }
}
