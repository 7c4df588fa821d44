/*
 * Registers the publishers and their options with dependency injection. Every path also configures
 * ClientOptions with fixed defaults through UpdateClientOptions. The round robin overload copies
 * the caller's option values into the configured options. The per-channel overloads share one
 * internal registration, so the concrete publisher and IAblyPublisher resolve to the same
 * singleton.
 */
using QuadeTra.Ably.ConnectionPool.MessageMonitor;
using IO.Ably;
using Microsoft.Extensions.DependencyInjection;
using System;

namespace QuadeTra.Ably.ConnectionPool
{
    public static class ServiceCollectionExtensions
    {
        public static IServiceCollection AddAblyRoundRobinPublisher<T>(this IServiceCollection services, RoundRobinPublisherOptions options)
        {
            services.ConfigureAblyClientOptions();
            services.AddSingleton<RoundRobinScalingHandler<T>>();
            // The container builds the publisher; its optional logger sink and notification
            // channel fall back to null when they are not registered.
            services.AddSingleton<IAblyPublisher<T>, RoundRobinPublisher<T>>();
            // Runs each time the options are built, copying values from the instance the caller
            // passed in.
            services.Configure<RoundRobinPublisherOptions>(x =>
            {
                x.AckMessagesThreshold = options.AckMessagesThreshold;
                x.DownscaleThreshold = options.DownscaleThreshold;
                x.Key = options.Key;
                x.LookbackSpan = options.LookbackSpan;
                x.MinimumPoolSize = options.MinimumPoolSize;
                x.RateLimit = options.RateLimit;
                x.RetryEnabled = options.RetryEnabled;
                x.ScaledownAfter = options.ScaledownAfter;
                x.ScalingLoopPeriod = options.ScalingLoopPeriod;
                x.UpscaleThreshold = options.UpscaleThreshold;
                x.ClientId = options.ClientId;
            });

            return services;
        }

        public static IServiceCollection AddAblyConnectionPerChannelPublisher<T>(this IServiceCollection services, ConnectionPerChannelPublisherOptions options)
        {
            services.ConfigureAblyClientOptions();
            services.AddAblyConnectionPerChannelPublisher<T>();
            services.Configure<ConnectionPerChannelPublisherOptions>(x =>
            {
                x.AckMessagesThreshold = options.AckMessagesThreshold;
                x.IdleCheckLoopPeriod = options.IdleCheckLoopPeriod;
                x.Key = options.Key;
                x.RetryEnabled = options.RetryEnabled;
                x.ShutdownAfter = options.ShutdownAfter;
                x.ClientId = options.ClientId;
            });

            return services;
        }

        public static IServiceCollection AddAblyConnectionPerChannelPublisher<T>(this IServiceCollection services, Action<ConnectionPerChannelPublisherOptions> options)
        {
            services.AddAblyConnectionPerChannelPublisher<T>();
            // The caller's action here runs on a separate instance that is then discarded; the
            // ClientOptions get only the defaults.
            services.ConfigureAblyClientOptions(o =>
            {
                var value = new ConnectionPerChannelPublisherOptions();
                options(value);
            });
            // The caller's action is registered itself, so it runs again on the real options
            // instance.
            services.Configure(options);

            return services;
        }

        internal static IServiceCollection AddAblyConnectionPerChannelPublisher<T>(this IServiceCollection services)
        {
            services.AddSingleton<ConnectionPerChannelScalingHandler<T>>();
            services.AddSingleton<ConnectionPerChannelPublisher<T>>();
            // Resolving through the concrete registration keeps both service types on one
            // instance.
            services.AddSingleton<IAblyPublisher<T>>(x => x.GetRequiredService<ConnectionPerChannelPublisher<T>>());

            return services;
        }

        public static void ConfigureAblyClientOptions(this IServiceCollection services)
        {
            // Each Configure call adds another configuration step, so calling this twice applies
            // the defaults twice.
            services.Configure<ClientOptions>(x => UpdateClientOptions(x));
        }

        public static void ConfigureAblyClientOptions(this IServiceCollection services, Action<ClientOptions> options)
        {
            services.Configure<ClientOptions>(o =>
            {
                var value = UpdateClientOptions(o);
                options(value);
            });
        }

        /// <summary>
        /// Mutates and returns the same instance. Each ClientOptions built gets a fresh
        /// CustomTransportFactory, and the round robin publisher replaces it per client anyway.
        /// </summary>
        private static ClientOptions UpdateClientOptions(ClientOptions options)
        {
            options.AutoConnect = true;
            options.LogLevel = LogLevel.None;
            options.TransportParams = new System.Collections.Generic.Dictionary<string, object>()
            {
                { "ackRollup", "0" }
            };
            options.Environment = "quadetra";
            options.TransportFactory = new CustomTransportFactory();

            return options;
        }
    }
}
