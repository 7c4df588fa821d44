/*
 * Exercises the in-memory service bus: routed publish and subscribe, request and reply through a
 * headers decorator, failure when no handler matches and a time-out on a slow handler. It also
 * checks the DTO serializer and several buses from one factory that share subscriptions.
 */
using System.Collections.Concurrent;
using QuadeTra.LiveStats.DataContracts;
using QuadeTra.LiveStats.DataContracts.Commands;
using QuadeTra.LiveStats.Messaging.ServiceBus;
using QuadeTra.LiveStats.Messaging.ServiceBus.InMemory;
using Xunit;

namespace Domain.Tests;

public class ServiceBusTests
{
    /// <summary>
    /// xUnit creates the class for each test, so every test gets a new bus with no subscriptions
    /// from the others.
    /// </summary>
    private readonly IServiceBus bus = InMemoryServiceBusFactory.New().CreateServiceBus();

    [Fact]
    public void Published_envelope_reaches_only_the_subscriber_routed_on_its_fixture()
    {
        var received = new BlockingCollection<string>();
        // With the routing property, each subscriber receives only envelopes whose FixtureId
        // equals its value.
        bus.Subscribe("f1", Sub.Create<CommandEnvelopeDto>(m => received.Add("f1:" + m.FixtureId)).WithRoutingProperty(m => m.FixtureId, "F1"), null);
        bus.Subscribe("f2", Sub.Create<CommandEnvelopeDto>(m => received.Add("f2:" + m.FixtureId)).WithRoutingProperty(m => m.FixtureId, "F2"), null);

        bus.Publish(new CommandEnvelopeDto("F2", new ScoreCommand("F2", "home", 1)));

        Assert.True(received.TryTake(out var first, TimeSpan.FromSeconds(5)));
        Assert.Equal("f2:F2", first);
        // Waiting 200 ms with nothing more to take shows that the F1 subscriber didn't receive the
        // F2 envelope.
        Assert.False(received.TryTake(out _, TimeSpan.FromMilliseconds(200)));
    }

    [Fact]
    public void Request_through_the_headers_decorator_is_answered_and_the_handler_sees_the_headers()
    {
        bus.Subscribe("results", RpcSub<CommandEnvelopeDto, CommandResultDto>.Create((request, context) =>
            new CommandResultDto(request.FixtureId) { WasSuccessful = context.Headers["instance"] == "host-1" }), null);
        // The decorator adds the instance header to outgoing messages. The handler reports success
        // only when it sees that header with the value host-1.
        var withHeaders = new ServiceBusWithHeaders(bus, new KeyValuePair<string, string>("instance", "host-1"));

        var result = withHeaders.Request<CommandEnvelopeDto, CommandResultDto>(
            new CommandEnvelopeDto("F1", new ScoreCommand("F1", "home", 1)), TimeSpan.FromSeconds(5));

        Assert.Equal(("F1", true), (result.FixtureId, result.WasSuccessful));
    }

    [Fact]
    public void Request_with_no_handler_on_its_route_fails_and_a_silent_handler_times_out()
    {
        bus.Subscribe("only-f1", RpcSub<CommandEnvelopeDto, CommandResultDto>.Create(
            r => { Thread.Sleep(500); return new CommandResultDto(r.FixtureId); }).WithRoutingProperty(m => m.FixtureId, "F1"), null);

        // No handler is routed on F2, so the request fails straight away. The F1 handler sleeps
        // 500 ms, which is past the 50 ms limit, so that request times out.
        Assert.Throws<InvalidOperationException>(() =>
            bus.Request<CommandEnvelopeDto, CommandResultDto>(new CommandEnvelopeDto("F2", null)));
        Assert.Throws<RpcRequestTimeoutException>(() =>
            bus.Request<CommandEnvelopeDto, CommandResultDto>(new CommandEnvelopeDto("F1", null), TimeSpan.FromMilliseconds(50)));
    }

    [Fact]
    public void Serializer_round_trips_an_envelope_with_its_concrete_command()
    {
        var serializer = DtoSerializer.New();

        // The command comes back as a ScoreCommand with its team and points, not as a plain
        // command.
        var back = serializer.Deserialize<CommandEnvelopeDto>(serializer.Serialize(new CommandEnvelopeDto("F1", new ScoreCommand("F1", "away", 3))));

        var command = Assert.IsType<ScoreCommand>(back.Command);
        Assert.Equal(("F1", "away", 3), (back.FixtureId, command.Team, command.Points));
    }

    [Fact]
    public void Buses_from_one_factory_exchange_messages_and_a_disposed_one_leaves_the_others_subscribed()
    {
        var factory = InMemoryServiceBusFactory.New();
        var first = factory.CreateServiceBus();
        var second = factory.CreateServiceBus();
        var received = new BlockingCollection<string>();
        second.Subscribe("second", Sub.Create<CommandEnvelopeDto>(m => received.Add(m.FixtureId)), null);

        first.Publish(new CommandEnvelopeDto("F1", null));
        // The first bus is disposed after publishing. A third bus from the same factory still
        // reaches the second bus's subscription, and the messages arrive as F1, then F2.
        first.Dispose();
        factory.CreateServiceBus().Publish(new CommandEnvelopeDto("F2", null));

        Assert.True(received.TryTake(out var one, TimeSpan.FromSeconds(5)));
        Assert.True(received.TryTake(out var two, TimeSpan.FromSeconds(5)));
        Assert.Equal(("F1", "F2"), (one, two));
    }
}
