/*
 * Registers the three UI handlers and the training game generator with Autofac. The handlers are
 * exposed only through their interfaces, and the generator only by its concrete type. None of them
 * sets a lifetime, so each resolve yields a new instance.
 */
using Autofac;
using System.Diagnostics.CodeAnalysis;
using QuadeTra.eScoresheet.Volleyball.UiAggregation.ApplicationSupport;
using QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Training;
using QuadeTra.eScoresheet.Volleyball.UiAggregation.RemoteDataStore;

namespace QuadeTra.eScoresheet.Volleyball.Infrastructure.DependencyRegistrations
{
    [ExcludeFromCodeCoverage]
    public class UiHandlerRegistrationModule : Module
    {
        protected override void Load(ContainerBuilder builder)
        {
            RegisterUiHandlers(builder);
            
            // Because it is registered AsSelf only, asking for one of its interfaces would not
            // find it.
            builder.RegisterType<TrainingGameGenerator>().AsSelf();
            
            base.Load(builder);
        }

        private static void RegisterUiHandlers(ContainerBuilder builder)
        {
            builder
                .RegisterType<ApplicationSupportHandler>()
                .AsImplementedInterfaces();
            
            builder
                .RegisterType<RemoteDataStoreHandler>()
                .AsImplementedInterfaces();
            
            builder
                .RegisterType<SystemChecksHandler>()
                .AsImplementedInterfaces();
        }
    }
}
