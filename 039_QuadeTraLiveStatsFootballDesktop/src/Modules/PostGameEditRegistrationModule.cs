/*
 * Registers one post-game edit service singleton, typed on FixtureMetadata. Its logger, remote
 * fixture service, publish state handler and publish status repository are always resolved from
 * the container. The remote publisher manager and the live-stream controller are resolved only
 * when their configuration flags are on. Otherwise the service receives null for them, so the
 * container needs no registration for a disabled feature.
 */
using System.Diagnostics.CodeAnalysis;
using Autofac;
using QuadeTra.LiveStats.Configuration.Environments;
using QuadeTra.LiveStats.DataWarehouse.LiveStream;
using QuadeTra.LiveStats.Football.DesktopApp.Infrastructure;
using QuadeTra.LiveStats.Football.RemoteStorage.DataContracts;
using QuadeTra.LiveStats.LocalStorage.Streaming;
using QuadeTra.LiveStats.PostGameEdit;
using QuadeTra.LiveStats.PostGameEdit.Interfaces;
using QuadeTra.LiveStats.Publish.Interfaces;
using QuadeTra.LiveStats.RemoteData.Publisher;
using QuadeTra.LiveStats.RemoteData.Publisher.Interfaces;
using QuadeTra.LiveStats.RemoteStorage.Services;

namespace QuadeTra.LiveStats.Football.DesktopApp.Modules
{
    [ExcludeFromCodeCoverage]
    public sealed class PostGameEditRegistrationModule : Module
    {
        private readonly EnvironmentConfiguration _configuration;

        public PostGameEditRegistrationModule(EnvironmentConfiguration configuration)
        {
            _configuration = configuration;
        }

        protected override void Load(ContainerBuilder builder)
        {
            // A delegate registration lets configuration choose the optional dependencies. Because
            // the registration is a singleton, that choice is made once, on the first resolve.
            builder.Register(CreatePostGameEditService).AsImplementedInterfaces().SingleInstance();

            base.Load(builder);
        }

        private IPostGameEditService CreatePostGameEditService(IComponentContext context)
        {
            var postGameEditServiceNameOnItsLogger = context.Resolve<Microsoft.Extensions.Logging.ILogger<PostGameEditService<FixtureMetadata>>>();
            var fixtureService = context.Resolve<IRemoteFixtureService<FixtureMetadata>>();
            var publishStateHandler = context.Resolve<IPublishStateHandler>();
            var remotePublisherPublisherStatusRepository = context.Resolve<IRemotePublisherPublishStatusRepository>();
            // For example, with IsPublisherEnabled false this is null, and no
            // IRemoteDataPublishServiceManager is looked up.
            IRemoteDataPublishServiceManager remoteDataPublishServiceManager = _configuration.IsPublisherEnabled
                ? context.Resolve<IRemoteDataPublishServiceManager>()
                : null;
            // This follows the same pattern, keyed on IsDataWareHouseLiveStreamEnabled.
            ILiveStreamController liveStreamController = _configuration.IsDataWareHouseLiveStreamEnabled
                ? context.Resolve<ILiveStreamController>()
                : null;

            // Arguments are positional: logger, fixture service, publish handler and status
            // repository, followed by the two possibly-null dependencies.
            return new PostGameEditService<FixtureMetadata>(postGameEditServiceNameOnItsLogger, fixtureService,
                publishStateHandler, remotePublisherPublisherStatusRepository,
                remoteDataPublishServiceManager, liveStreamController);
        }
    }
}
