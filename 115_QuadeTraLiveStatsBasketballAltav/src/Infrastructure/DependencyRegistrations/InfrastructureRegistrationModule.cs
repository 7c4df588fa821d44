/*
 * Extends the shared basketball infrastructure registrations for the desktop app. It passes a
 * fixed tag to the base module. It adds a command tracker after the base registrations. It also
 * limits which types the event JSON serializer may bind to.
 */
using System.Reflection;
using Autofac;
using QuadeTra.LiveStats.Basketball.Configuration;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.WinDesktop.Infrastructure.DependencyRegistrations;
using QuadeTra.LiveStats.DataContracts;

namespace QuadeTra.LiveStats.Basketball.Altavel.WinDesktopApp.Infrastructure.DependencyRegistrations
{
    public class InfrastructureRegistrationModule : Basketball.Infrastructure.DependencyRegistrations.InfrastructureRegistrationModuleBase
    {
        public InfrastructureRegistrationModule(EnvironmentConfiguration configuration)
            : base(configuration, "FLS")
        {
        }

        protected override void Load(ContainerBuilder builder)
        {
            // Runs before the tracker registration so that everything the base module registers is
            // in place first.
            base.Load(builder);
            // The desktop has event stream subscribers of both generations; the command tracker follows the V2 ones.
            builder.RegisterType<LiveStats.Infrastructure.Diagnostics.CommandTracker>().UsingConstructor(typeof(Aggregation.V2.IEventStreamSubscriber)).AsAggregator();
        }

        protected override void ApplyEventSerializerOptions(Newtonsoft.Json.JsonSerializerSettings settings)
        {
            // Replaces any binder already on the settings, so type names in event JSON resolve
            // through the binder over the event DTO assembly only.
            settings.SerializationBinder = new AltavelNamespaceSerializationBinder(new[] { typeof(GameActionEventDto).Assembly });
        }
    }
}
