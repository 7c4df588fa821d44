/*
 * Registers command handlers from the given assemblies by delegating to AutofacCommandExecutor's
 * registration helper, which decides which types qualify.
 */
using System.Diagnostics.CodeAnalysis;
using System.Reflection;

using Autofac;
using QuadeTra.LiveStats.Infrastructure;

namespace QuadeTra.LiveStats.DesktopBase.Modules
{
    [ExcludeFromCodeCoverage]
    public sealed class CommandHandlerRegistrationModule : Autofac.Module
    {
        private readonly Assembly[] _assemblies;

        /// <summary>
        /// The array is stored as given and only read when Load runs.
        /// </summary>
        public CommandHandlerRegistrationModule(Assembly[] assemblies)
        {
            _assemblies = assemblies;
        }

        protected override void Load(ContainerBuilder builder)
        {
            AutofacCommandExecutor.RegisterCommandHandlers(builder).From(_assemblies);

            base.Load(builder);
        }
    }
}
