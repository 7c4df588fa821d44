/*
 * Registers the EULA services as Autofac singletons: a default EULA provider built from the given
 * assembly and the application's license source, and an EulaService that combines that provider
 * with the application settings repository and EULA options taken from configuration.
 */
using Autofac;
using QuadeTra.LiveStats.Configuration.Environments;
using QuadeTra.LiveStats.Eula;
using QuadeTra.LiveStats.Eula.Interfaces;
using QuadeTra.LiveStats.Eula.Models;
using QuadeTra.LiveStats.LocalStorage.ApplicationSettings;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;
using Microsoft.Extensions.Options;

namespace QuadeTra.LiveStats.DesktopBase.Modules
{
    [ExcludeFromCodeCoverage]
    public sealed class EulaRegistrationModule : EnvironmentRegistrationModule
    {
        /// <summary>
        /// Handed unchanged to DefaultEulaProvider together with the license source.
        /// </summary>
        private readonly Assembly _executingAssembly;

        public EulaRegistrationModule(ILiveStatsEnvironment environment, Assembly executingAssembly) : base(environment)
        {
            _executingAssembly = executingAssembly;
        }

        protected override void Load(ContainerBuilder builder)
        {
            builder.Register(CreateEulaProvider)
                .AsImplementedInterfaces()
                .SingleInstance();
            
            builder.Register(CreateEulaService)
                .AsImplementedInterfaces()
                .SingleInstance();
            
            base.Load(builder);
        }
        
        private IDefaultEulaProvider CreateEulaProvider(IComponentContext context)
        {
            return new DefaultEulaProvider(_executingAssembly, Environment.ApplicationMetadata.LicenseSource);
        }
        
        private IEulaService CreateEulaService(IComponentContext context)
        {
            // EulaConfig takes the hash URL, content URL, signing flag and remote flag by
            // position, so swapping two arguments of the same type would still compile. The
            // provider is resolved through its interface and is the singleton registered above.
            return new EulaService(
                Options.Create(new EulaConfig(Configuration.EulaHashUrl, Configuration.EulaContentUrl, Configuration.IsEulaSigningEnabled, Configuration.IsRemoteEulaEnabled)),
                context.Resolve<IApplicationSettingsRepository>(),
                context.Resolve<IDefaultEulaProvider>());
        }
    }
}
