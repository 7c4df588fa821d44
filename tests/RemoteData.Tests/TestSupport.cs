/*
 * Shared helpers for the remote-data tests: a clock set by hand, a scripted token provider that
 * records each request, and container wiring that sets up the Ably registration module with that
 * provider, the system clock and null logging.
 */
using Autofac;
using QuadeTra.LiveStats.RemoteData.Ably;
using QuadeTra.LiveStats.RemoteData.Ably.Interfaces;
using QuadeTra.LiveStats.RemoteData.Ably.Models;
using QuadeTra.LiveStats.RemoteData.Ably.Registration;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Logging.Abstractions;

namespace RemoteData.Tests;

/// <summary>A clock the test sets by hand.</summary>
internal sealed class ManualClock : TimeProvider
{
    /// <summary>
    /// A fixed starting instant makes expirations computed from it the same on every run.
    /// </summary>
    public DateTimeOffset Now { get; set; } = new(2026, 1, 1, 12, 0, 0, TimeSpan.Zero);

    public override DateTimeOffset GetUtcNow() => Now;
}

/// <summary>Answers each token request with the next answer in line (the last one repeats); null throws.</summary>
internal sealed class Tokens(params TokenResponse[] answers) : ITokenProvider
{
    /// <summary>
    /// Each request is recorded before it is answered, so the count of requests also picks the
    /// answer.
    /// </summary>
    public List<TokenRequest> Requests { get; } = new();

    public static Tokens For(string channel) =>
        new(new TokenResponse { AccessToken = "token", ChannelName = channel, ExpiresAtUtc = DateTimeOffset.UtcNow.AddHours(1) });

    public Task<TokenResponse> GetToken(TokenRequest request)
    {
        Requests.Add(request);
        // After the n-th request the index is min(n, length) - 1. With three answers, requests 1,
        // 2 and 3 get answers 0, 1 and 2, and request 4 repeats answer 2.
        var answer = answers[Math.Min(Requests.Count, answers.Length) - 1];
        return answer == null ? throw new HttpRequestException("token service down") : Task.FromResult(answer);
    }
}

internal static class Wiring
{
    /// <summary>
    /// Only the token polling interval can be changed; it defaults to one hour.
    /// </summary>
    public static AblyConfig Config(TimeSpan? tokenPolling = null) =>
        new("source-1", "events", "1", "v1", true, TimeSpan.FromSeconds(5), tokenPolling ?? TimeSpan.FromHours(1), TimeSpan.FromMinutes(1));

    /// <summary>The registrations the desktop program makes around the Ably modules.</summary>
    public static ContainerBuilder Builder(ITokenProvider tokens)
    {
        var builder = new ContainerBuilder();
        builder.RegisterModule(new AblyRegistrationModule());
        builder.RegisterInstance(tokens).As<ITokenProvider>();
        builder.RegisterInstance(TimeProvider.System).As<TimeProvider>();
        builder.RegisterInstance(NullLoggerFactory.Instance).As<ILoggerFactory>();
        // The open generic registration lets any ILogger<T> resolve as a Logger<T> built on the
        // null logger factory.
        builder.RegisterGeneric(typeof(Logger<>)).As(typeof(ILogger<>));
        return builder;
    }
}
