/*
 * Registers one shared instant messaging client, exposed under its implemented interfaces and
 * built from the API URL in the environment configuration.
 */
using System.Diagnostics.CodeAnalysis;
using Autofac;
using QuadeTra.LiveStats.Configuration.Environments;
using QuadeTra.LiveStats.InstantMessaging.Client;
using QuadeTra.LiveStats.Utils.Extensions;

namespace QuadeTra.LiveStats.Basketball.DesktopApp.Modules
{
    [ExcludeFromCodeCoverage]
    internal sealed class InstantMessagingRegistrationModule : Module
    {
        private readonly EnvironmentConfiguration _configuration;

        public InstantMessagingRegistrationModule(EnvironmentConfiguration configuration)
        {
            _configuration = configuration;
        }
        
        protected override void Load(ContainerBuilder builder)
        {
            builder.Register(InstantMessagingClient).AsImplementedInterfaces().SingleInstance();
            base.Load(builder);
        }

        /// <summary>
        /// The factory method shares the client type's name. It passes a logger from the container,
        /// the configured URL, a fixed 30-second TimeSpan and the integer 30.
        /// </summary>
        private InstantMessagingClient InstantMessagingClient(IComponentContext context)
        {
            return new InstantMessagingClient(
                context.Resolve<Microsoft.Extensions.Logging.ILogger<InstantMessagingClient>>(),
                _configuration.InstantMessagingApiUrl,
                30.Seconds(),
                30);
        }
    }
}
