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
    [Fact]
    public async Task EulaHub_answers_the_bundled_licence_text_and_takes_the_signature()
    {
        await using var connection = await Connect("EulaHub");

        var eula = await connection.InvokeAsync<JObject>("GetEula", Request());
        Assert.False(string.IsNullOrWhiteSpace((string)eula["eulaContent"]));

        await connection.InvokeAsync("SignEula", Request());
        Assert.False((bool)(await connection.InvokeAsync<JObject>("GetEula", Request()))["eulaAgreementRequired"]);
    }
}
