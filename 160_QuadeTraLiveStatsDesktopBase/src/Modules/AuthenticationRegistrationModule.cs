/*
 * Chooses which authentication service to register from two configuration flags, and always
 * registers UserAuthenticationSession. With both flags on, a composite service is built around its
 * own stream-key service. With only one flag on, that single service is registered. With neither
 * on, no authentication service is registered here at all. Configuration, Metadata and Environment
 * are inherited members that supply the settings used in the factories.
 */
using System;
using System.Diagnostics.CodeAnalysis;

using Autofac;

using QuadeTra.LiveStats.Authentication;
using QuadeTra.LiveStats.Authentication.Settings;
using QuadeTra.LiveStats.Configuration.Environments;
using QuadeTra.LiveStats.Webapi.Client.Authentication;

using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;

namespace QuadeTra.LiveStats.DesktopBase.Modules
{
    [ExcludeFromCodeCoverage]
    public sealed class AuthenticationRegistrationModule : EnvironmentRegistrationModule
    {
        public AuthenticationRegistrationModule(ILiveStatsEnvironment environment) : base(environment)
        {
        }

        protected override void Load(ContainerBuilder builder)
        {
            // The combined check must come first, because the user-only branch below would
            // otherwise also match when both flags are set and the stream-key half would be lost.
            if (Configuration.IsUserAuthenticationEnabled && Configuration.IsStreamKeyAuthenticationEnabled)
            {
                builder.Register(CreateCompositeAuthenticationService).AsImplementedInterfaces().SingleInstance();
            }
            else if (Configuration.IsUserAuthenticationEnabled)
            {
                builder.RegisterType<UserAuthenticationService>().AsImplementedInterfaces().SingleInstance();
            }
            else if (Configuration.IsStreamKeyAuthenticationEnabled)
            {
                builder.Register(CreateStreamKeyAuthenticationService).AsImplementedInterfaces().SingleInstance();
            }

            // Registered whatever the flags say, so the session can be resolved even when no
            // authentication service exists.
            builder.RegisterType<UserAuthenticationSession>().AsImplementedInterfaces().SingleInstance();

            base.Load(builder);
        }

        /// <summary>
        /// Builds the settings fresh from configuration, metadata and environment on each call; the
        /// ApplicationType enum is stored as its integer value in ApplicationId.
        /// </summary>
        private StreamKeyAuthenticationService CreateStreamKeyAuthenticationService(IComponentContext context)
        {
            return new StreamKeyAuthenticationService(
                Options.Create(
                    new StreamKeyAuthenticationSettings
                    {
                        Enabled = Configuration.IsStreamKeyAuthenticationEnabled,
                        IsSupport = Metadata.IsSupport,
                        RetryInterval = Configuration.StreamKeyAuthenticationRetryInterval,
                        League = Environment.GetLeague(),
                        SportId = Environment.SportId,
                        ApplicationId = (int)Metadata.ApplicationType,
                    }),
                context.Resolve<ILogger<StreamKeyAuthenticationService>>(),
                context.Resolve<IStreamKeyAuthenticationHandler>());
        }

        private CompositeAuthenticationService CreateCompositeAuthenticationService(IComponentContext context)
        {
            // The stream-key service is constructed directly rather than resolved, because in the
            // combined branch it has no registration of its own in the container.
            return new CompositeAuthenticationService(
                context.Resolve<ICompositeAuthenticationHandler>(),
                CreateStreamKeyAuthenticationService(context),
                context.Resolve<IUserAuthenticationSessionInitializer>());
        }
    }
}
