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

    /// <summary>A SignalR 2 hub method that throws comes back as the hub's error, and the server's error pipeline module logs the call.</summary>
    [Fact]
    public async Task A_failing_LicensingHub_call_is_refused_and_logged_by_the_error_pipeline()
    {
        await using var connection = await Connect("LicensingHub");

        await Assert.ThrowsAsync<Microsoft.AspNetCore.SignalR.HubException>(() => connection.InvokeAsync("SetActiveLicense", Request(), "no-such-licence"));
        Assert.Contains("Failed to call LicensingHub.SetActiveLicense(", Output());
    }
}
