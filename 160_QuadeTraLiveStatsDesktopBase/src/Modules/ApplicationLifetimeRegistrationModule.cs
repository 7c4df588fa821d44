/*
 * Hands the one CancellationTokenSource passed in by the caller to every component that resolves
 * it, and registers ApplicationExitManager as a single shared instance under each interface it
 * implements.
 */
using System.Diagnostics.CodeAnalysis;
using System.Threading;

using Autofac;
using QuadeTra.LiveStats.DesktopBase.Services;

namespace QuadeTra.LiveStats.DesktopBase.Modules
{
    [ExcludeFromCodeCoverage]
    public sealed class ApplicationLifetimeRegistrationModule : Module
    {
        private readonly CancellationTokenSource _appCancellationTokenSource;

        public ApplicationLifetimeRegistrationModule(CancellationTokenSource appCancellationTokenSource)
        {
            _appCancellationTokenSource = appCancellationTokenSource;
        }

        protected override void Load(ContainerBuilder builder)
        {
            // The delegate returns the source captured in the constructor on every resolve, so all
            // resolvers share one token.
            builder.Register(Token).AsSelf();
            builder.RegisterType<ApplicationExitManager>().AsImplementedInterfaces().SingleInstance();
        }

        private CancellationTokenSource Token(IComponentContext context)
        {
            return _appCancellationTokenSource;
        }
    }
}
