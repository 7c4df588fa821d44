using System.Net;
using System.Net.Sockets;
using System.Threading.Channels;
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
using Newtonsoft.Json.Linq;
using Owin;
using QuadeTra.LiveStats.DesktopBase.AspNet;
using QuadeTra.LiveStats.Infrastructure.SignalR;
using Xunit;

namespace OwinHost.Tests;

public class Scores
{
    public int Total { get; private set; }

    public int Add(int points) => Total += points;
}

public interface IScoreClient
{
    void OnScored(string fixtureId, int total);
}

public class ScoreHub : Hub<IScoreClient>
{
    private readonly Scores scores;

    public ScoreHub(Scores scores)
    {
        this.scores = scores;
    }

    public int Add(string fixtureId, int points)
    {
        var total = scores.Add(points);
        Clients.Caller.OnScored(fixtureId, total);
        return total;
    }

    public void Fail(string fixtureId) => throw new InvalidOperationException("No such fixture");
}

public class ScoresController : ApiController
{
    private readonly Scores scores;

    public ScoresController(Scores scores)
    {
        this.scores = scores;
    }

    [HttpGet]
    [Route("api/scores/total")]
    public int Total() => scores.Total;
}

// Both tests start a host, and GlobalHost is process-wide, so they run one after the other (one class).
public class OwinHostTests
{
    [Fact]
    public async Task A_SignalR_2_hub_and_an_ApiController_are_served_through_WebApp_Start()
    {
        using var host = Start(out var url);
        var pushes = Channel.CreateUnbounded<string>();
        await using var connection = await Connect(url, c => c.On<string, int>("OnScored", (fixtureId, total) => pushes.Writer.TryWrite($"{fixtureId}:{total}")));

        Assert.Equal(3, await connection.InvokeAsync<int>("Add", "F1", 3));
        Assert.Equal("F1:3", await pushes.Reader.ReadAsync().AsTask().WaitAsync(TimeSpan.FromSeconds(10)));

        GlobalHost.ConnectionManager.GetHubContext<ScoreHub, IScoreClient>().Clients.All.OnScored("F2", 0);
        Assert.Equal("F2:0", await pushes.Reader.ReadAsync().AsTask().WaitAsync(TimeSpan.FromSeconds(10)));

        using var http = new HttpClient();
        Assert.Equal("3", await http.GetStringAsync(url + "api/scores/total"));
    }

    [Fact]
    public async Task A_failing_hub_call_comes_back_through_the_error_wrapper_module_as_a_failed_result()
    {
#pragma warning disable CS0618 // the wrapper module is marked obsolete in 028 and is what this test covers
        using var host = Start(out var url, new HubErrorWrapperPipelineModule());
#pragma warning restore CS0618
        await using var connection = await Connect(url, _ => { });

        var result = await connection.InvokeAsync<JObject>("Fail", "F7");

        Assert.False((bool)result["wasSuccessful"]);
        Assert.Equal("F7", (string)result["fixtureId"]);
        Assert.Equal("No such fixture", (string)result["exceptionMessage"]);
    }

    // Configured the way BootstrapperCore configures its host.
    private static IDisposable Start(out string url, params HubPipelineModule[] modules)
    {
        var builder = new ContainerBuilder();
        builder.RegisterInstance(new Scores());
        builder.RegisterHubs(typeof(ScoreHub).Assembly);
        builder.RegisterApiControllers(typeof(ScoresController).Assembly);
        var container = builder.Build();

        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        url = $"http://127.0.0.1:{((IPEndPoint)listener.LocalEndpoint).Port}/";
        listener.Stop();

        return WebApp.Start(new StartOptions(url), app =>
        {
            app.Use<OwinExceptionLoggingMiddleware>();
            app.UseAutofacMiddleware(container);
            app.UseCors(CorsOptions.AllowAll);

            var hubs = new HubConfiguration { EnableDetailedErrors = true, Resolver = new LoggingAutofacDependencyResolver(container) };
            var pipeline = hubs.Resolver.Resolve<IHubPipeline>().AddModule(new HubErrorPipelineModule());
            foreach (var module in modules)
            {
                pipeline.AddModule(module);
            }

            app.MapSignalR(hubs);

            var api = new HttpConfiguration { DependencyResolver = new AutofacWebApiDependencyResolver(container) };
            api.MapHttpAttributeRoutes();
            app.UseWebApi(api);
        });
    }

    private static async Task<HubConnection> Connect(string url, Action<HubConnection> handlers)
    {
        var connection = new HubConnectionBuilder().WithUrl(url + "hubs/ScoreHub").AddNewtonsoftJsonProtocol().Build();
        handlers(connection);
        await connection.StartAsync();
        return connection;
    }
}
