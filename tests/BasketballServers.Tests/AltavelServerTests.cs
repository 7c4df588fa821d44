/*
 * Runs the shared server tests against the Altavel server, with CreateBoxScoreReport as its box
 * score method, and adds a check that EulaHub returns non-blank licence text.
 */
using Microsoft.AspNetCore.SignalR.Client;
using Newtonsoft.Json.Linq;
using Xunit;

namespace BasketballServers.Tests;

/// <summary>The ALTAVEL server as its Program starts it.</summary>
public sealed class AltavelServerTests : ServerTestsBase<QuadeTra.LiveStats.Basketball.Altavel.Server.Application>
{
    protected override string BoxScoreReport => "CreateBoxScoreReport";

    [Fact]
    public async Task EulaHub_answers_the_bundled_licence_text()
    {
        await using var connection = await Connect("EulaHub");
        Assert.False(string.IsNullOrWhiteSpace((string)(await connection.InvokeAsync<JObject>("GetEula", Request()))["eulaContent"]));
    }
}
