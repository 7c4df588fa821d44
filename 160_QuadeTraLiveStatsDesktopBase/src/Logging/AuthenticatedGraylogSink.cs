/*
 * Sends Serilog events to a logging endpoint through an authenticated web API client. Emit turns
 * each event into a GELF JSON string and queues it in a channel without blocking. A long-running
 * task started in the constructor drains the channel and posts each entry in turn. It retries
 * forever, with capped exponential backoff, while the user is not authenticated or the post
 * throws. The authentication service, web API client and command are created lazily on first use
 * inside the retry, so the factories are not called at construction. Dispose cancels the loop and
 * completes the channel.
 */
using System.Text.Json;
using System.Threading.Channels;
using QuadeTra.LiveStats.Authentication;
using QuadeTra.LiveStats.Webapi.Client;
using Polly;
using Polly.Retry;
using Serilog.Core;
using Serilog.Events;
using Serilog.Sinks.Graylog;
using Serilog.Sinks.Graylog.Core;

namespace QuadeTra.LiveStats.DesktopBase.Logging;

public sealed class AuthenticatedGraylogSink : ILogEventSink, IDisposable
{
    /// <summary>
    /// With caching off, the bounded channel holds one entry and drops the older one, so only the
    /// newest unsent event waits.
    /// </summary>
    private const int DisabledCachingChannelCapacity = 1;
    private readonly Func<IWebapiClient> _webapiFactory;
    private readonly Func<IAuthenticationService> _authenticationServiceFactory;
    private readonly string _loggingEndpointUrl;
    private readonly CancellationTokenSource _cts;
    private readonly Channel<string> _channel;
    private readonly IGelfConverter _converter;
    private readonly Task _publishTask;
    
    private bool _disposed;
    
    public AuthenticatedGraylogSink(
        AuthenticatedGraylogSettings settings,
        Func<IWebapiClient> webapiFactory,
        Func<IAuthenticationService> authenticationServiceFactory)
    {
        _webapiFactory = webapiFactory;
        _authenticationServiceFactory = authenticationServiceFactory;
        _loggingEndpointUrl = settings.Hostname;
        _cts = new CancellationTokenSource();
        _channel = InitChannel(settings);
        _converter = InitGelfConverter(settings);
        
        // Draining starts at once; the loop ends when Dispose cancels _cts or completes the
        // writer.
        _publishTask = Task.Factory.StartNew(async () => await PublishLogsAsync(_channel.Reader), TaskCreationOptions.LongRunning);
    }

    public void Emit(LogEvent logEvent)
    {
        var gelf = _converter.GetGelfJson(logEvent).ToJsonString();
        // The check runs over the whole serialized JSON, so a match in any field, message or
        // property drops the event.
        if (gelf.Contains("Microsoft.Extensions.Logging.ILogger"))
        {
            return;
        }
        // A full bounded channel evicts its oldest entry (DropOldest), so this write still
        // succeeds. After Dispose completes the writer, TryWrite returns false and the event is
        // lost.
        _channel.Writer.TryWrite(gelf);
    }

    public async Task PublishLogsAsync(ChannelReader<string> reader)
    {
        AsyncRetryPolicy<bool> policy = CreatePublishRetryPolicy();
        
        IWebapiClient? client = null;
        IAuthenticationService? authenticationService = null;
        Command? command = null;
        
        // Returns false once the writer is completed and the channel is empty, and throws
        // OperationCanceledException when _cts is cancelled.
        while (await reader.WaitToReadAsync(_cts.Token))
        {
            while (reader.TryRead(out var entry))
            {
                _cts.Token.ThrowIfCancellationRequested();
                // Each entry is retried until it posts, so later entries wait behind it; a false
                // result (not authenticated) counts as a failure and is retried too.
                await policy.ExecuteAsync(async cancellationToken =>
                {
                    // These variables live outside the loops, so each object is created once and
                    // reused across entries and retries.
                    authenticationService ??= _authenticationServiceFactory();
                    
                    if (!authenticationService.IsAuthenticated())
                    {
                        return false;
                    }

                    client ??= _webapiFactory();
                    // Built once against the settings Hostname, requiring user authentication but
                    // no API key.
                    command ??= client
                        .CommandBuilder
                        .WithApiKeyRequired(false)
                        .WithAuthenticationRequired(true)
                        .Build(_loggingEndpointUrl);
                    
                    await client.RichHttpClient.Post(command, entry, null, cancellationToken);
                    return true;
                }, _cts.Token);
            }
        }
    }

    private static AsyncRetryPolicy<bool> CreatePublishRetryPolicy()
    {
        // Retries on any exception or a false result, with no limit on attempts.
        return Policy.Handle<Exception>().OrResult<bool>(x => !x).WaitAndRetryForeverAsync(SleepDurationProvider);

        // Delay is 2^(retry-1) seconds capped at 60: retry 1 waits 1 s, retry 5 waits 16 s, retry
        // 7 would be 64 s and is capped at 60, and every retry past 10 waits 60 s.
        TimeSpan SleepDurationProvider(int retry)
        {
            const int maxRetries = 10;
            const int maxDelaySeconds = 60;

            if (retry > maxRetries)
            {
                return TimeSpan.FromSeconds(maxDelaySeconds);
            }

            var secondsDelay = Math.Pow(2, retry - 1);
            return TimeSpan.FromSeconds(Math.Min(maxDelaySeconds, secondsDelay));
        }
    }

    private static IGelfConverter InitGelfConverter(AuthenticatedGraylogSettings settings)
    {
        var options = new GraylogSinkOptions();

        options.JsonSerializerOptions = settings.JsonSerializerOptions ?? JsonSerializerOptions.Default;
        
        return new SinkComponentsBuilder(options).MakeGelfConverter();
    }

    private static Channel<string> InitChannel(AuthenticatedGraylogSettings settings)
    {
        // The property pattern matches only when caching is on and no limit is set.
        if (settings is { IsLogCachingEnabled: true, LogCacheEntriesLimit: null })
        {
            return Channel.CreateUnbounded<string>();
        }

        // With caching on, a limit of 500 keeps the newest 500 entries. A limit below 1 makes
        // BoundedChannelOptions throw.
        var capacity = settings.IsLogCachingEnabled
            ? settings.LogCacheEntriesLimit!.Value
            : DisabledCachingChannelCapacity;

        var channelOptions = new BoundedChannelOptions(capacity)
        {
            FullMode = BoundedChannelFullMode.DropOldest,
            SingleReader = true,
            SingleWriter = true
        };

        return Channel.CreateBounded<string>(channelOptions);
    }

    public void Dispose()
    {
        // Repeated Dispose calls do nothing after the first.
        if (_disposed)
        {
            return;
        }
        _disposed = true;
        
        // Cancelling makes a pending WaitToReadAsync or retry delay throw, which ends the publish
        // loop. Completing the writer makes later Emit calls drop their events.
        _cts.Cancel();
        _channel.Writer.Complete();
        _publishTask.Dispose();
    }
}
