/*
 * Drives the static Instrument API through InstrumentationManager with different publishers:
 * InfluxDB line protocol posted to a recording HTTP server, StatsD commands sent to a local UDP
 * socket, and a recording timing publisher with log4net thread-context storage. It also checks the
 * reflected metric name generator. Each test initializes the manager itself and stops it in
 * finally, whether or not its asserts pass.
 */
using System.Net;
using System.Net.Sockets;
using System.Text;
using log4net;
using QuadeTra.LiveStats.Instrumentation;
using QuadeTra.LiveStats.Instrumentation.InfluxDB;
using QuadeTra.LiveStats.Instrumentation.Log4Net;
using QuadeTra.LiveStats.Instrumentation.Model;
using QuadeTra.LiveStats.Instrumentation.StatsD;
using Xunit;

namespace Core.Tests;

public class InstrumentationTests
{
    /// <summary>
    /// With this formatter every key starts "Apps.LiveStats.desk-01.", as the expected strings
    /// show.
    /// </summary>
    private static InstrumentationConfigurationBuilder NewConfiguration() =>
        InstrumentationConfigurationBuilder.New(new DefaultMetricKeyFormatter("Desk.01", "LiveStats"));

    [Fact]
    public void InfluxDB_publishers_post_line_protocol_to_the_write_endpoint()
    {
        using var server = new RecordingHttpServer();
        var influx = InfluxDBConfigurationBuilder.New()
            .WithDestination(server.Url, "metrics")
            .WithTags(new KeyValuePair<string, string>("site", "Hall A"), new KeyValuePair<string, string>("team", "default"))
            .WithDirectPublishers(TimeSpan.FromMilliseconds(1));
        InstrumentationManager.Initialize(NewConfiguration().WithInfluxDB(influx).Build());
        try
        {
            // Integer fields carry an i suffix, so a count of 2 becomes "count=2i".
            Instrument.IncrementCounter("Saves", 2, new MetricContext { { "team", "Home" } });
            Instrument.Gauge("Load", 0.25);
            Instrument.Timing("Quick", TimeSpan.FromMilliseconds(0.5));
            Instrument.Timing("Sync", TimeSpan.FromMilliseconds(1.5));
            // In the line, the int becomes 2i, the string is quoted with its inner quotes escaped,
            // and the bool is written as true.
            Instrument.Measurements("Game", new[]
            {
                new KeyValuePair<string, object>("period", 2),
                new KeyValuePair<string, object>("clock", "10:00 \"OT\""),
                new KeyValuePair<string, object>("live", true),
            });

            // Five calls produce four posts, because Quick falls under the threshold.
            var requests = server.WaitFor(4);
            Assert.All(requests, r => Assert.Equal(("POST", "/write?db=metrics"), (r.Method, r.PathAndQuery)));
            Assert.Equal(new[]
                {
                    "Apps.LiveStats.desk-01.Counters.Saves,site=Hall\\ A,team=Home count=2i",
                    "Apps.LiveStats.desk-01.Gauges.Game.value,site=Hall\\ A,team=default period=2i,clock=\"10:00 \\\"OT\\\"\",live=true",
                    "Apps.LiveStats.desk-01.Gauges.Load.value,site=Hall\\ A,team=default value=0.25",
                    "Apps.LiveStats.desk-01.Timers.Sync,site=Hall\\ A,team=default value=1.5",
                },
                requests.Select(r => r.Body).OrderBy(b => b, StringComparer.Ordinal));
        }
        finally
        {
            InstrumentationManager.Stop();
        }
    }

    [Fact]
    public void StatsD_publishers_send_cleaned_commands_over_udp()
    {
        using var receiver = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0));
        // Without a timeout, Receive would block forever if a datagram never arrived.
        receiver.Client.ReceiveTimeout = 5000;
        var port = ((IPEndPoint)receiver.Client.LocalEndPoint!).Port;
        var statsD = StatsDConfigurationBuilder.New()
            .WithUdpTransport("127.0.0.1", port)
            .WithQueueingSingleThreadClient()
            .WithSingletonClient()
            .WithDirectPublishers();
        InstrumentationManager.Initialize(NewConfiguration().WithStatsDPublishers(statsD).Build());
        try
        {
            // The cleaned name turns "/" and ":" into "-", and with no amount given the counter
            // sends 1.
            Instrument.IncrementCounter("Hub/Connect:ed");
            Instrument.Gauge("Queue", 1.5);
            Instrument.Timing("Save", TimeSpan.FromMilliseconds(2.5));

            var from = new IPEndPoint(IPAddress.Any, 0);
            // Three datagrams are expected, one per call.
            var received = Enumerable.Range(0, 3).Select(_ => Encoding.ASCII.GetString(receiver.Receive(ref from))).ToList();
            Assert.Equal(new[]
                {
                    "Apps.LiveStats.desk-01.Counters.Hub-Connect-ed:1|c",
                    "Apps.LiveStats.desk-01.Gauges.Queue.value:1.5|g",
                    "Apps.LiveStats.desk-01.Timers.Save:2.5|ms",
                },
                received.OrderBy(x => x, StringComparer.Ordinal));
        }
        finally
        {
            InstrumentationManager.Stop();
        }
    }

    [Fact]
    public void Timing_context_stays_on_the_thread_until_the_outermost_timing_ends()
    {
        var timings = new List<string>();
        InstrumentationManager.Initialize(NewConfiguration()
            .WithTimerPublisher(new RecordingTimingPublisher(timings))
            .WithLog4NetTimingContextThreadStorage().Build());
        try
        {
            using (Instrument.BeginTiming("Outer", new MetricContext { { "fixture", "F1" } }))
            {
                using (Instrument.BeginTiming("Inner", new MetricContext { { "fixture", "F1" } }, isNested: true))
                {
                    // The context set by the outer timing stays on the thread inside the nested
                    // one.
                    Assert.Equal("F1", ThreadContext.Properties["fixture"]);
                }
                // Ending the nested timing leaves the outer timing's context in place.
                Assert.Equal("F1", ThreadContext.Properties["fixture"]);
            }
            // Only when the outermost timing ends is the property cleared.
            Assert.Null(ThreadContext.Properties["fixture"]);
            // The inner timing ends first, so its key is published first.
            Assert.Equal(new[] { "Apps.LiveStats.desk-01.Timers.Inner", "Apps.LiveStats.desk-01.Timers.Outer" }, timings);
        }
        finally
        {
            InstrumentationManager.Stop();
        }
    }

    [Theory]
    [InlineData(null, "Hub-Connect")]
    [InlineData("v2 a/?b", "Hub-Connect-v2 a-b")]
    public void Reflected_metric_names_join_type_member_and_cleaned_description(string description, string expected)
    {
        Assert.Equal(expected, MetricNameGenerator.Create<Hub>().ReflectedName(description, "Connect"));
    }

    /// <summary>
    /// Empty on purpose: only its type name, Hub, feeds the generated name.
    /// </summary>
    private class Hub { }

    /// <summary>
    /// Records only the keys, and its zero threshold lets every timing through.
    /// </summary>
    private sealed class RecordingTimingPublisher(List<string> timings) : QuadeTra.LiveStats.Instrumentation.Publishers.ITimingPublisher
    {
        public TimeSpan MinimumDurationThreshold => TimeSpan.Zero;
        public void PublishTiming(string timingKey, TimeSpan duration, MetricContext metricContext = null) => timings.Add(timingKey);
        public void Dispose() { }
    }
}
