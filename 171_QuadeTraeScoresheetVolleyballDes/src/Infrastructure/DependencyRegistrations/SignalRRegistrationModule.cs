/*
 * Registers the SignalR side with Autofac. This covers one shared ScopedActivator tied to the "UI"
 * tag, every Hub subclass in the GameHub assembly and a single GameLifecycleManager. It also
 * registers the broadcasters that close HubBroadcaster<,>.
 */
using System.Reflection;
using Autofac;
using QuadeTra.eScoresheet.Volleyball.Hubs.Games;
using QuadeTra.eScoresheet.Volleyball.UiAggregation.Games;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Hubs;
using QuadeTra.LiveStats.Infrastructure.SignalR;
using QuadeTra.LiveStats.Infrastructure.V2;
using Microsoft.AspNetCore.SignalR;
using Module = Autofac.Module;

namespace QuadeTra.eScoresheet.Volleyball.DesktopBase.Infrastructure.DependencyRegistrations
{
    public class SignalRRegistrationModule : Module
    {
        protected override void Load(ContainerBuilder builder)
        {
            // SingleInstance means every consumer gets the one activator, built from the lifetime
            // scope resolved on first request.
            builder.Register(CreateScopedActivator).AsSelf().AsImplementedInterfaces().As<ScopedActivator>().SingleInstance();

            builder.RegisterAssemblyTypes(typeof(GameHub).Assembly).Where(t => t.IsAssignableTo<Hub>()).AsSelf()
                .AsImplementedInterfaces();

            builder.RegisterType<GameLifecycleManager>().AsSelf().AsImplementedInterfaces().SingleInstance();

            // InstancePerLifetimeScope gives each lifetime scope its own broadcaster instance,
            // while repeated resolves within one scope share it.
            builder.RegisterAssemblyTypes(typeof(GameHub).Assembly).AsClosedTypesOf(typeof (HubBroadcaster<,>))
                .AsSelf()
                .AsImplementedInterfaces().InstancePerLifetimeScope();

            base.Load(builder);
        }

        private static ScopedActivator CreateScopedActivator(IComponentContext context)
        {
            return new ScopedActivator(context.Resolve<ILifetimeScope>(), "UI");
        }
    }
}
