/*
 * Checks how a licence lookup fails. A local HTTP server answers 403 with a JSON message, and the
 * web-API client with stream-key authentication, the licence client and the image client are wired
 * to it. The test expects a LicenseException that wraps the web-API error with its status and
 * body, after exactly one request that carries the key.
 */
using System.Net;
using System.Text;
using Microsoft.Extensions.Logging.Abstractions;
using Microsoft.Extensions.Options;
using QuadeTra.LiveStats.Api.Clients;
using QuadeTra.LiveStats.License.Client.V1;
using QuadeTra.LiveStats.Licensing.Exceptions;
using QuadeTra.LiveStats.Licensing.Services;
using QuadeTra.LiveStats.Licensing.Settings;
using QuadeTra.LiveStats.Webapi.Client;
using QuadeTra.LiveStats.Webapi.Client.Authentication;
using QuadeTra.LiveStats.Webapi.Client.Exceptions;
using QuadeTra.LiveStats.Webapi.Client.Settings;
using Xunit;

namespace Services.Tests;

public class LicensingTests
{
    [Fact]
    public async Task RefusingLicenceServerLeavesTheProgramUnlicensedAndSaysWhy()
    {
        // The licence server stand-in refuses every key.
        using var server = new LocalHttpServer((_, _) => LocalHttpServer.Text(403, "{\"message\":\"Licence key not recognised.\"}"));
        var factory = new PlainHttpClientFactory();
        // MaxRetries 0 limits the refusal to one request, which the Assert.Single check on
        // server.Requests relies on.
        var options = Options.Create(new WebapiClientSettings { BaseUrl = server.BaseUri.ToString(), ApiKey = "api-key", MaxRetries = 0 });
        var webapi = WebapiClientFactory.Create(options, AuthenticationHandlerFactory.CreateStreamKey(options, factory, NullLogger.Instance), factory, NullLogger.Instance);
        var service = new LicenseDataService(
            NullLogger<LicenseDataService>.Instance,
            Options.Create(new LicenseSettings { SportId = 1, League = "nba", ApplicationId = 3 }),
            new LicenseClient(webapi),
            new ImageClient(NullLogger<ImageClient>.Instance, factory));

        var error = await Assert.ThrowsAsync<LicenseException>(() => service.GetLicenseDataAsync("ABCD-1234"));

        // The original HTTP failure is kept as the inner exception, with its status code and
        // response content.
        var refusal = Assert.IsType<WebapiResponseException>(error.InnerException);
        Assert.Equal(HttpStatusCode.Forbidden, refusal.StatusCode);
        Assert.Contains("Licence key not recognised.", refusal.Content);
        var request = Assert.Single(server.Requests);
        Assert.Equal("/api/v1/license/data", request.Path);
        // The licence key is looked for in the raw request body.
        Assert.Contains("ABCD-1234", Encoding.UTF8.GetString(request.Body));
    }
}
