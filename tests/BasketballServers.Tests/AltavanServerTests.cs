using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using Microsoft.AspNetCore.SignalR.Client;
using Microsoft.Extensions.DependencyInjection;
using Newtonsoft.Json.Linq;
using Xunit;

namespace BasketballServers.Tests;

/// <summary>The ALTAVAN server as its Program starts it.</summary>
public sealed class AltavanServerTests : ServerTestsBase<QuadeTra.LiveStats.Basketball.Altavan.Server.Application>
{
    protected override string BoxScoreReport => "CreateAltavanBoxScoreReport";

    [Fact]
    public async Task EulaHub_answers_the_bundled_licence_text_and_takes_the_signature()
    {
        await using var connection = await Connect("EulaHub");

        var eula = await connection.InvokeAsync<JObject>("GetEula", Request());
        Assert.False(string.IsNullOrWhiteSpace((string)eula["eulaContent"]));

        await connection.InvokeAsync("SignEula", Request());
        Assert.False((bool)(await connection.InvokeAsync<JObject>("GetEula", Request()))["eulaAgreementRequired"]);
    }

    /// <summary>
    /// A league licence that the licence service doesn't give is refused and not added; the SignalR 2 hub's error comes
    /// back to the client, and the server's error pipeline module logs the call.
    /// </summary>
    [Fact]
    public async Task A_league_licence_the_licence_service_does_not_give_is_refused_logged_and_not_added()
    {
        await using var connection = await Connect("LicensingHub");

        var refused = await Assert.ThrowsAsync<Microsoft.AspNetCore.SignalR.HubException>(() => connection.InvokeAsync("AddLeagueLicense", Request(), "KEY-1"));
        Assert.Contains("cannot get license", refused.Message);
        Assert.Contains("Failed to call LicensingHub.AddLeagueLicense(", Output());
        Assert.Empty((JArray)(await connection.InvokeAsync<JObject>("GetAll", Request()))["data"]);
    }
}
