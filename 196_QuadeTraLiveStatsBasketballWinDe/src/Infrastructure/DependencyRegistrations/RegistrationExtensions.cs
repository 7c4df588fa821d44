/*
 * Extension methods that give Autofac registrations the lifetimes this program uses.
 * RegisterGameManager builds one shared game manager, exposed as itself and as its interfaces, and
 * fills its scoreboard controller parameter through an optional resolve, which yields null when no
 * controller is registered. The three AsAggregator overloads cover scanning, single concrete type
 * and generic reflection registrations, and give each one the same shape: the type itself plus its
 * implemented interfaces, one instance per lifetime scope.
 */
using Autofac;
using Autofac.Builder;
using Autofac.Features.Scanning;
using ScoreboardInterfaceController = QuadeTra.LiveStats.ExternalDevices.ScoreboardIntegration.Controllers.IScoreboardInterfaceController<QuadeTra.LiveStats.ExternalDevices.ScoreboardIntegration.Output.Sports.BasketballScoreboardModel>;

namespace QuadeTra.LiveStats.Basketball.WinDesktop.Infrastructure.DependencyRegistrations
{
    public static class RegistrationExtensions
    {
        /// <summary>
        /// The program's one game manager. The scoreboard interface's controller is registered only while that
        /// feature is on; without it the manager runs with none.
        /// </summary>
        public static void RegisterGameManager(this ContainerBuilder builder) =>
            builder.RegisterType<Hubs.Infrastructure.GameManager>().AsSelf().AsImplementedInterfaces().SingleInstance()
                .WithParameter((parameter, _) => parameter.ParameterType == typeof(ScoreboardInterfaceController),
                    (_, context) => context.ResolveOptional<ScoreboardInterfaceController>());

        /// <summary>
        /// For assembly-scanning registrations. Within one lifetime scope, all service types of a
        /// component share one instance, while separate scopes get separate instances.
        /// </summary>
        public static IRegistrationBuilder<TLimit, ScanningActivatorData, DynamicRegistrationStyle> AsAggregator<TLimit>(this IRegistrationBuilder<TLimit, ScanningActivatorData, DynamicRegistrationStyle> registration)
        {
            return registration.AsSelf().AsImplementedInterfaces()
                .InstancePerLifetimeScope();
        }

        public static IRegistrationBuilder<TLimit, ConcreteReflectionActivatorData, SingleRegistrationStyle> AsAggregator<TLimit>(this IRegistrationBuilder<TLimit, ConcreteReflectionActivatorData, SingleRegistrationStyle> registration)
        {
            return registration.AsSelf().AsImplementedInterfaces()
                .InstancePerLifetimeScope();
        }

        /// <summary>
        /// Matches the builder shape that RegisterGeneric returns, so open generic registrations
        /// get the same lifetime.
        /// </summary>
        public static IRegistrationBuilder<TLimit, ReflectionActivatorData, DynamicRegistrationStyle> AsAggregator<TLimit>(this IRegistrationBuilder<TLimit, ReflectionActivatorData, DynamicRegistrationStyle> registration)
        {
            return registration.AsSelf().AsImplementedInterfaces()
                .InstancePerLifetimeScope();
        }
    }
}
