/*
 * Pushes power-supply and pre-match test changes to ApplicationSupportHub clients. In its
 * constructor it subscribes to events on IPowerSupplyStatusProvider and IPreMatchTestsRunner. It
 * then relays each event through the base CallOnClients as it arrives, with no filtering or
 * batching. The subscriptions are made once for each broadcaster instance.
 */
using QuadeTra.eScoresheet.Volleyball.UiAggregation.ApplicationSupport.Extensions;
using QuadeTra.LiveStats.Hubs;
using QuadeTra.LiveStats.Hubs.ApplicationSupport;
using QuadeTra.LiveStats.PreMatchTests;
using QuadeTra.LiveStats.Utils.PowerManagement;
using Microsoft.AspNetCore.SignalR;
using PowerSupplyStatus = QuadeTra.LiveStats.Hubs.ApplicationSupport.PowerSupplyStatus;

namespace QuadeTra.eScoresheet.Volleyball.Hubs.ApplicationSupport;

public class ApplicationSupportHubBroadcaster : HubBroadcaster<ApplicationSupportHub, IApplicationSupportHubClient>
{
    public ApplicationSupportHubBroadcaster(
        IHubContext<ApplicationSupportHub, IApplicationSupportHubClient> context,
        IPowerSupplyStatusProvider powerSupplyStatusProvider,
        IPreMatchTestsRunner preMatchTestsRunner)
        : base(context)
    {
        powerSupplyStatusProvider.PowerSupplyStatusChanged += PowerSupplyStatusChanged;
        preMatchTestsRunner.TestsStateChanged += PreMatchTestsStateChanged;
    }

    private void PowerSupplyStatusChanged(object sender, PowerSupplyStatusChangedEventArgs e)
    {
        // A missing status on the event is sent as a default-constructed PowerSupplyStatus instead
        // of null, so every callback carries an object.
        var powerSupplyStatus = e.Status?.ToCoreModel() ?? new PowerSupplyStatus();
        CallOnClients(hubClient => hubClient.OnPowerSupplyStatusChanged(powerSupplyStatus));
    }

    private void PreMatchTestsStateChanged(object sender, TestsStateChangedEventArgs e)
    {
        // The event's fixture id, correlation id and tests are forwarded unchanged to the client
        // callback.
        CallOnClients(hubClient => hubClient.OnPreMatchTestsStateChanged(e.FixtureId, e.CorrelationId, e.Tests));
    }
}
