/*
 * Hands command-handler registration to AutofacCommandExecutor, pointing it at two assemblies: the
 * one that defines the shared Command type and the one that defines the generic
 * VolleyballCommandHandler<>.
 */
using Autofac;
using QuadeTra.eScoresheet.Volleyball.Domain;
using QuadeTra.LiveStats.DataContracts.Commands;
using QuadeTra.LiveStats.Infrastructure;
using System.Diagnostics.CodeAnalysis;

namespace QuadeTra.eScoresheet.Volleyball.Infrastructure.DependencyRegistrations
{
    [ExcludeFromCodeCoverage]
    public class CommandHandlerRegistrationModule : Module
    {
        protected override void Load(ContainerBuilder builder)
        {
            // Handlers that live outside these two assemblies are not registered by this call.
            AutofacCommandExecutor
                .RegisterCommandHandlers(builder)
                .From(typeof(Command).Assembly)
                .From(typeof(VolleyballCommandHandler<>).Assembly);
            
            base.Load(builder);
        }
    }
}
