/*
 * Registers granted-fixture listing only when the configuration enables it: options carrying the
 * sport and the application's id, and the GrantedFixturesService behind its interfaces.
 */
using Autofac;
using QuadeTra.LiveStats.Api;
using QuadeTra.LiveStats.Api.Settings;
using QuadeTra.LiveStats.Configuration.Environments;
using System.Diagnostics.CodeAnalysis;
using QuadeTra.LiveStats.Configuration.Extensions;
using Microsoft.Extensions.Options;

namespace QuadeTra.LiveStats.DesktopBase.Modules
{
    [ExcludeFromCodeCoverage]
    public sealed class FixturesRegistrationModule : EnvironmentRegistrationModule
    {
        public FixturesRegistrationModule(ILiveStatsEnvironment environment) : base(environment) { }
        
        protected override void Load(ContainerBuilder builder)
        {
            if (Configuration.IsGrantedFixturesListingEnabled)
            {
                builder.Register(CreateGrantedFixturesSettings)
                    .AsImplementedInterfaces()
                    .SingleInstance();
                
                // Without SingleInstance, Autofac's default lifetime applies, so each resolve
                // creates a new GrantedFixturesService, while its settings stay one shared object.
                builder.RegisterType<GrantedFixturesService>()
                    .AsImplementedInterfaces();
            }
            
            base.Load(builder);
        }
        
        private IOptions<GrantedFixturesSettings> CreateGrantedFixturesSettings(IComponentContext context)
        {
            // ApplicationId comes from the metadata's application type through Id(), and SportId
            // from configuration.
            return Options.Create(new GrantedFixturesSettings
            {
                SportId = Configuration.SportId,
                ApplicationId = Metadata.ApplicationType.Id()
            });
        }
    }
}
