/*
 * Builds a new PulsarSubscriber for each Create call, passing in the logger, settings, Pulsar
 * factory, clock, command sender, storage and serializer factory injected here. Each subscriber
 * keeps its own consumer, key serializer and message counter, so separate subscriptions do not
 * share that state.
 */
using QuadeTra.LiveStats.DataPlatform.Pulsar;
using QuadeTra.LiveStats.DataPlatform.Senders;
using QuadeTra.LiveStats.DataPlatform.Serializers;
using QuadeTra.LiveStats.DataPlatform.Settings;
using QuadeTra.LiveStats.DataPlatform.Storage;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;

namespace QuadeTra.LiveStats.DataPlatform.Subscribers;

public sealed class PulsarSubscriberFactory : IDataPlatformSubscriberFactory
{
    /// <summary>
    /// Typed for PulsarSubscriber rather than the factory, so the subscribers' log entries use the
    /// subscriber category.
    /// </summary>
    private readonly ILogger<PulsarSubscriber> _logger;
    private readonly IOptions<PulsarSettings> _option;
    private readonly IPulsarFactory _pulsarFactory;
    private readonly TimeProvider _timeProvider;
    private readonly IDataPlatformCommandSender _commandSender;
    private readonly IPulsarSerializerFactory _pulsarSerializerFactory;
    private readonly IDataPlatformStorage _dataPlatformStorage;

    public PulsarSubscriberFactory(ILogger<PulsarSubscriber> logger, IOptions<PulsarSettings> option, IPulsarFactory pulsarFactory, TimeProvider timeProvider, IDataPlatformCommandSender commandSender, IDataPlatformStorage dataPlatformStorage, IPulsarSerializerFactory pulsarSerializerFactory)
    {
        _logger = logger;
        _option = option;
        _pulsarFactory = pulsarFactory;
        _timeProvider = timeProvider;
        _commandSender = commandSender;
        _dataPlatformStorage = dataPlatformStorage;
        _pulsarSerializerFactory = pulsarSerializerFactory;
    }

    public IDataPlatformSubscriber Create()
    {
        // Returns a new instance on every call and never reuses one.
        return new PulsarSubscriber(_logger, _option, _pulsarFactory, _timeProvider, _commandSender, _dataPlatformStorage, _pulsarSerializerFactory);
    }
}
