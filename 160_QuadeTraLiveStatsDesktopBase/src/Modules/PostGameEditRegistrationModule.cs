/*
 * Registers in Autofac a post-game edit service chosen from the environment configuration, either
 * the full service or a no-op one, each as a single shared instance under all its implemented
 * interfaces. The full service is built by a factory that resolves its dependencies from the
 * container.
 */
using System.Diagnostics.CodeAnalysis;
using Autofac;
using QuadeTra.LiveStats.Configuration.Environments;
using QuadeTra.LiveStats.Connection;
using QuadeTra.LiveStats.DataWarehouse.LiveStream;
using QuadeTra.LiveStats.LocalStorage.Streaming;
using QuadeTra.LiveStats.PostGameEdit;
using QuadeTra.LiveStats.PostGameEdit.Interfaces;
using QuadeTra.LiveStats.RemoteData.Publisher.Interfaces;
using QuadeTra.LiveStats.RemoteStorage.Services;
using Microsoft.Extensions.Logging;

namespace QuadeTra.LiveStats.DesktopBase.Modules
{
    [ExcludeFromCodeCoverage]
    public sealed class PostGameEditRegistrationModule : EnvironmentRegistrationModule
    {
        public PostGameEditRegistrationModule(ILiveStatsEnvironment environment) : base(environment)
        {
        }

        protected override void Load(ContainerBuilder builder)
        {
            // The flag is checked once, when Load runs, so only one of the two implementations is
            // registered.
            if (Configuration.IsPostGameEditsEnabled)
            {
                builder.Register(CreatePostGameEditService)
                    .AsImplementedInterfaces()
                    .SingleInstance();
            }
            else
            {
                builder.RegisterType<NoOpPostGameEditService>()
                    .AsImplementedInterfaces()
                    .SingleInstance();
            }
            
            base.Load(builder);

        }

        private IPostGameEditService CreatePostGameEditService(IComponentContext context)
        {
            return new PostGameEditService(
                context.Resolve<ILogger<PostGameEditService>>(),
                context.Resolve<IRemoteFixtureService>(),
                context.Resolve<IPublishStateHandler>(),
                context.Resolve<IRemotePublisherPublishStatusRepository>(),
                
                Configuration.IsPublisherEnabled ? context.Resolve<IRemoteDataPublishServiceManager>() : null,
                Configuration.IsDataWareHouseLiveStreamEnabled ? context.Resolve<ILiveStreamController>() : null
            );
        }
    }
}
