using Autofac;
using QuadeTra.LiveStats.Basketball.Prematch;
using QuadeTra.LiveStats.Basketball.Prematch.Settings;
using QuadeTra.LiveStats.Configuration.Environments;
using QuadeTra.LiveStats.Configuration.Extensions;
using QuadeTra.LiveStats.Prematch.Client.V1;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;

namespace QuadeTra.LiveStats.Football.DesktopApp.Modules
{
    /// <summary>
    /// The base lifecycle registrations that GameLifecycleHub rests on. The football game manager,
    /// the general lifecycle manager, is registered with the app's services, and the post-game edit
    /// service by 160's PostGameEditRegistrationModule, so neither is registered here.
    /// </summary>
    internal sealed class GameLifecycleModule(ILiveStatsEnvironment environment) : DesktopBase.Modules.GameLifecycleModule(environment)
    {
        protected override void Load(ContainerBuilder builder)
        {
            base.Load(builder);

            // The fixture id of a stream key, from the web API's pre-match service for football.
            builder.Register(CreatePrematchProvider).As<Api.IPrematchProvider>().SingleInstance();
        }

        protected override void RegisterPostGameEditService(ContainerBuilder builder)
        {
        }

        private PrematchService CreatePrematchProvider(IComponentContext context) =>
            new(context.Resolve<IPrematchClient>(),
                context.Resolve<ILogger<PrematchService>>(),
                Options.Create(new PrematchSettings
                {
                    SportId = global::QuadeTra.Constants.Sports.Football,
                    League = Environment.GetLeague(),
                    ApplicationId = (int)Metadata.ApplicationType
                }));
    }
}
