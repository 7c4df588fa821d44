/*
 * Registers the game lifecycle services for the desktop program with Autofac as singletons, along
 * with the option objects they are built with. Each option object is filled from the module's
 * environment configuration and from the environment type. Configuration flags decide between a
 * real service and a no-op one for game takeover and post-game edits. When the remote data store
 * is off, a disabled tracker is also registered. Subclasses can override post-game edit
 * registration and leave it to a module of their own.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Autofac;
using QuadeTra.LiveStats.Configuration.Environments;
using QuadeTra.LiveStats.DataWarehouse.LiveStream;
using QuadeTra.LiveStats.GameLifecycle.Remote;
using QuadeTra.LiveStats.GameLifecycle.Remote.Settings;
using QuadeTra.LiveStats.GameLifecycle.Services;
using QuadeTra.LiveStats.GameLifecycle.Services.Settings;
using QuadeTra.LiveStats.LocalStorage.LocalGames;
using QuadeTra.LiveStats.LocalStorage.Streaming;
using QuadeTra.LiveStats.RemoteData.Publisher.Interfaces;
using QuadeTra.LiveStats.RemoteStorage.Services;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;

namespace QuadeTra.LiveStats.DesktopBase.Modules
{
    [ExcludeFromCodeCoverage]
    public abstract class GameLifecycleModule : EnvironmentRegistrationModule
    {
        protected GameLifecycleModule(ILiveStatsEnvironment environment) : base(environment)
        {
        }

        protected override void Load(ContainerBuilder builder)
        {
            // These factories are delegates, so Configuration and Environment are read on the
            // first resolve, not here; SingleInstance then keeps that first result for the
            // container's lifetime.
            builder.Register(CreateGameDeleteSettings).SingleInstance();
            builder.Register(CreateGameStatusSettings).SingleInstance();
            builder.Register(CreateGameLifecycleManagerSettings).SingleInstance();
            builder.Register(CreateGameLifecycleRemoteManagerSettings).SingleInstance();

            builder.RegisterType<GameLifecycleDeleteService>().AsImplementedInterfaces().SingleInstance();
            builder.RegisterType<GameLifecycleStatusService>().AsImplementedInterfaces().SingleInstance();
            builder.RegisterType<GameLifecycleRemoteManager>().AsImplementedInterfaces().SingleInstance();

            // Exactly one of the two takeover implementations is registered, so its interfaces
            // always resolve. This choice must agree with the IsGameTakeoverEnabled values copied
            // into the status and remote manager settings below.
            if (Configuration.IsGameTakeoverEnabled)
            {
                builder.RegisterType<GameTakeoverService>().AsImplementedInterfaces().SingleInstance();
            }
            else
            {
                builder.RegisterType<NoOpGameTakeoverService>().AsImplementedInterfaces().SingleInstance();
            }

            RegisterPostGameEditService(builder);

            // When the remote data store is enabled, this module registers no tracker at all.
            if (!Configuration.IsRemoteDataStoreEnabled)
            {
                builder.RegisterType<DisabledRemoteDataStoreTracker>().AsImplementedInterfaces().SingleInstance();
            }
        }

        /// <summary>
        /// A program that registers its post-game edit service in a module of its own leaves this out.
        /// </summary>
        protected virtual void RegisterPostGameEditService(ContainerBuilder builder)
        {
            if (Configuration.IsPostGameEditsEnabled)
            {
                // A factory delegate is used rather than RegisterType so that optional
                // dependencies can be passed as null depending on configuration.
                builder.Register(CreatePostGameEditService).AsImplementedInterfaces().SingleInstance();
            }
            else
            {
                builder.RegisterType<NoOpPostGameEditService>().AsImplementedInterfaces().SingleInstance();
            }
        }

        private IPostGameEditService CreatePostGameEditService(IComponentContext context)
        {
            // The publish service manager and live stream controller are resolved only when their
            // features are on, and null is passed otherwise, so those services need not be
            // registered in that case. For example, with the publisher disabled,
            // IRemoteDataPublishServiceManager is never resolved.
            return new PostGameEditService(
                context.Resolve<ILogger<PostGameEditService>>(),
                context.Resolve<ILocalGameRepository>(),
                context.Resolve<IRemoteFixtureService>(),
                context.Resolve<Connection.IPublishStateHandler>(),
                context.Resolve<IRemotePublisherPublishStatusRepository>(),
                Configuration.IsPublisherEnabled ? context.Resolve<IRemoteDataPublishServiceManager>() : null,
                Configuration.IsDataWareHouseLiveStreamEnabled ? context.Resolve<ILiveStreamController>() : null
            );
        }

        private IOptions<GameDeleteSettings> CreateGameDeleteSettings(IComponentContext context)
        {
            // Deletion is restricted only when the environment type is Production. The remote data
            // store check is always required, whatever the configuration.
            return Options.Create(new GameDeleteSettings
            {
                IsRestricted = Environment.Details.Type == EnvironmentType.Production,
                IsRemoteDataStoreCheckRequired = true,
                IsRefereeSignOffRepositoryEnabled = Configuration.IsRefereeSignOffEnabled,
                IsReportStorePublishStatusRepositoryEnabled = Configuration.IsReportsStorageEnabled
            });
        }

        private IOptions<GameStatusSettings> CreateGameStatusSettings(IComponentContext context)
        {
            return Options.Create(new GameStatusSettings
            {
                IsGameTakeoverEnabled = Configuration.IsGameTakeoverEnabled
            });
        }

        private IOptions<GameLifecycleManagerSettings> CreateGameLifecycleManagerSettings(IComponentContext context)
        {
            // IsGameDeleteRestricted uses the same Production test as IsRestricted in the delete
            // settings above; change both together to keep them consistent.
            return Options.Create(new GameLifecycleManagerSettings
            {
                IsGameDeleteRestricted = Environment.Details.Type == EnvironmentType.Production,
                IsStatisticianIdentityPersisted = Configuration.IsStatisticianIdentityPersisted
            });
        }

        private IOptions<GameLifecycleRemoteManagerSettings> CreateGameLifecycleRemoteManagerSettings(IComponentContext context)
        {
            return Options.Create(new GameLifecycleRemoteManagerSettings()
            {
                IsGameTakeoverEnabled = Configuration.IsGameTakeoverEnabled
            });
        }
    }
}
