using System.Net;
using System.Net.Sockets;
using System.Web.Http;
using Autofac;
using Autofac.Integration.SignalR;
using Autofac.Integration.WebApi;
using Microsoft.AspNet.SignalR;
using Microsoft.AspNet.SignalR.Hubs;
using Microsoft.AspNetCore.SignalR.Client;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Owin.Cors;
using Microsoft.Owin.Hosting;
using Owin;
using QuadeTra.LiveStats.Basketball.Hubs.Licensing;
using QuadeTra.LiveStats.Basketball.Hubs.Match.Configuration;
using QuadeTra.LiveStats.Basketball.Licensing;
using QuadeTra.LiveStats.Basketball.Licensing.RestClient;
using QuadeTra.LiveStats.Basketball.LocalStorage.Licenses;
using QuadeTra.LiveStats.Basketball.LocalStorage.Sqlite;
using QuadeTra.LiveStats.DesktopBase.AspNet;
using Xunit;

// Every test here starts a host, and GlobalHost is process-wide.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace OwinHost.Tests;

// The licence service stand-in: it refuses every licence key.
public class RefusingLicenceServiceController : ApiController
{
    [HttpGet]
    [Route("api/license/{licenseKey}/{machineId}")]
    public Microsoft.AspNetCore.Mvc.IActionResult GetLicense(string licenseKey, string machineId) => StatusCode(403);
}

public class LicensingHubTests
{
    [Fact]
    public async Task A_league_licence_the_licence_service_refuses_is_not_added()
    {
        var database = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".sqlite");
        var repository = new Repository(database);

        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        var url = $"http://127.0.0.1:{((IPEndPoint)listener.LocalEndpoint).Port}/";
        listener.Stop();

        var builder = new ContainerBuilder();
        builder.RegisterInstance(repository).AsImplementedInterfaces();
        builder.RegisterInstance(new LicensingClient(new LicensingHttpTransport(url + "api/license/"), "machine-1")).As<ILicensingClient>();
        // Adding a league licence reads none of the fixture settings.
        builder.RegisterInstance((FixtureConfiguration)System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(typeof(FixtureConfiguration)));
        builder.RegisterHubs(typeof(LicensingHub).Assembly);
        builder.RegisterApiControllers(typeof(RefusingLicenceServiceController).Assembly);
        var container = builder.Build();

        using var host = WebApp.Start(new StartOptions(url), app =>
        {
            app.UseAutofacMiddleware(container);
            app.UseCors(CorsOptions.AllowAll);
            var hubs = new HubConfiguration { EnableDetailedErrors = true, Resolver = new LoggingAutofacDependencyResolver(container) };
            hubs.Resolver.Resolve<IHubPipeline>().AddModule(new HubErrorPipelineModule());
            app.MapSignalR(hubs);
            var api = new HttpConfiguration { DependencyResolver = new AutofacWebApiDependencyResolver(container) };
            api.MapHttpAttributeRoutes();
            app.UseWebApi(api);
        });

        await using var connection = new HubConnectionBuilder().WithUrl(url + "hubs/LicensingHub").AddNewtonsoftJsonProtocol().Build();
        await connection.StartAsync();

        var error = await Assert.ThrowsAsync<Microsoft.AspNetCore.SignalR.HubException>(() => connection.InvokeAsync("AddLeagueLicense", null, "KEY-1"));

        Assert.Contains("cannot get license", error.Message);
        Assert.Null(((ILicenseRepository)repository).GetLicense("KEY-1"));
    }
}
