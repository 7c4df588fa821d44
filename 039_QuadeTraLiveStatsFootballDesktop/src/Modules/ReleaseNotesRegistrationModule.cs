/*
 * Registers the release-notes service as a LambdaReleaseNotesService built from the configured
 * ReleaseNotesServiceUrl. No lifetime is set, so each resolve creates a new instance.
 */
using Autofac;
using Autofac.Core;
using QuadeTra.LiveStats.AutoUpdater.Client.Services;
using QuadeTra.LiveStats.AutoUpdater.Client.Services.ReleaseNotes;
using QuadeTra.LiveStats.Configuration.Environments;

namespace QuadeTra.LiveStats.Football.DesktopApp.Modules
{
    public sealed class ReleaseNotesRegistrationModule : Module
    {
        /// <summary>
        /// Protected on a sealed class, so in practice only this class uses it.
        /// </summary>
        protected readonly EnvironmentConfiguration Configuration;

        public ReleaseNotesRegistrationModule(EnvironmentConfiguration configuration)
        {
            Configuration = configuration;
        }

        protected override void Load(ContainerBuilder builder)
        {
            builder.Register(CreateLambdaReleaseNotesService).As<IReleaseNotesService>();

            base.Load(builder);
        }

        private LambdaReleaseNotesService CreateLambdaReleaseNotesService(IComponentContext context)
        {
            return new LambdaReleaseNotesService(Configuration.ReleaseNotesServiceUrl);
        }
    }
}
