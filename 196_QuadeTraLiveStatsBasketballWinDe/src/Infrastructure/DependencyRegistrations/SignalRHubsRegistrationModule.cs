/*
 * Registers the match hub's read model and action log aggregators through AsAggregator, which
 * gives one instance per lifetime scope, resolvable as the type itself and as each of its
 * interfaces. It also registers three provider types, each under a single interface and with no
 * lifetime set, so Autofac builds a new one on each resolve.
 */
using Autofac;
using QuadeTra.LiveStats.Basketball.Hubs.ApplicationSupport;
using QuadeTra.LiveStats.Basketball.Hubs.Licensing;
using QuadeTra.LiveStats.Basketball.Hubs.Match;
using QuadeTra.LiveStats.Basketball.Hubs.Match.Aggregators;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Aggregators;
using QuadeTra.LiveStats.Utils;

namespace QuadeTra.LiveStats.Basketball.WinDesktop.Infrastructure.DependencyRegistrations
{
    public class SignalRHubsRegistrationModule : Module
    {
        protected override void Load(ContainerBuilder builder)
        {
            builder.RegisterType<ActionLogAggregator>().AsAggregator();
            builder.RegisterType<MatchReadModelAggregator>().AsAggregator();
            builder.RegisterType<JumpBallReadModelAggregator>().AsAggregator();
            
            builder.RegisterType<ActiveLicenseProvider>().As<IActiveLicenseProvider>();
            
            builder.RegisterType<ApplicationErrorDataProvider>().As<IApplicationErrorDataProvider>();
            builder.RegisterType<ApplicationScreenShotProvider>().As<IApplicationScreenShotProvider>();
            
            base.Load(builder);
        }
    }
}
