/*
 * Registers three error-report singletons with Autofac. The data provider and the upload service
 * each build their own ErrorReportsSettings from the environment, the container and the data
 * directory passed in. The ApplicationErrorReporter packs reports as zip files and hands them to a
 * DeferredFileSender, which builds the S3 uploader from secrets only on the first send.
 */
using Autofac;
using QuadeTra.LiveStats.Configuration.Environments;
using QuadeTra.LiveStats.ErrorReporting.Settings;
using QuadeTra.LiveStats.ErrorReporting;
using QuadeTra.LiveStats.LocalStorage.LocalGames;
using QuadeTra.LiveStats.Licensing.Services;
using System.Diagnostics.CodeAnalysis;
using QuadeTra.LiveStats.Configuration.Extensions;
using QuadeTra.LiveStats.Configuration.System;
using QuadeTra.LiveStats.ErrorReports.Client.V1;
using Microsoft.Extensions.Options;
using Microsoft.Extensions.Logging;
using System.Net.Http;

namespace QuadeTra.LiveStats.DesktopBase.Modules
{
    /// <summary>
    /// Always registers the error-report services; there is no configuration switch here.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public sealed class ErrorReportRegistrationModule : EnvironmentRegistrationModule
    {
        /// <summary>
        /// Used only as ErrorReportsSettings.ApplicationDataDirectory.
        /// </summary>
        private readonly string _directoryPath;
        /// <summary>
        /// Read only inside CreateFileSender, so secrets are fetched when the first report is sent,
        /// not when the container is built.
        /// </summary>
        private readonly SecretsProvider _secretsProvider;

        public ErrorReportRegistrationModule(ILiveStatsEnvironment environment, string directoryPath, SecretsProvider secretsProvider) : base(environment)
        {
            _directoryPath = directoryPath;
            _secretsProvider = secretsProvider;
        }
        
        protected override void Load(ContainerBuilder builder)
        {
            builder.Register(CreateErrorReportDataProvider)
                .AsImplementedInterfaces()
                .SingleInstance();
            
            // Gets its own ZipFilePackager, separate from the one inside the reporter below.
            builder.Register(CreateErrorReportsUploadService)
                .AsImplementedInterfaces()
                .SingleInstance();

            // As itself only: the upload service interface it also carries stays the service above.
            builder.Register(_ => new ApplicationErrorReporter(new ZipFilePackager(), new DeferredFileSender(CreateFileSender)))
                .AsSelf()
                .SingleInstance();
        }

        /// <summary>
        /// The S3 upload of application error reports, from the error-report secrets of this
        /// environment.
        /// </summary>
        private IFileSender CreateFileSender()
        {
            // The environment type picks which set of error-report secrets is read.
            var environmentType = Environment.Details.Type;
            // Arguments go in the order access key, secret key, region, bucket, each looked up by
            // its index and the environment type.
            return new AwsS3FileUploader(
                _secretsProvider.Get(Constants.Secret.ErrorReportAccessKeyIndex, environmentType),
                _secretsProvider.Get(Constants.Secret.ErrorReportSecretKeyIndex, environmentType),
                _secretsProvider.Get(Constants.Secret.ErrorReportRegionIndex, environmentType),
                _secretsProvider.Get(Constants.Secret.ErrorReportBucketIndex, environmentType),
                string.Empty);
        }

        /// <summary>
        /// Reads the secrets and makes the uploader when the first report is sent, so the hubs
        /// holding the reporter are made where the secrets can't be read.
        /// </summary>
        private sealed class DeferredFileSender(Func<IFileSender> create) : IFileSender
        {
            /// <summary>
            /// With the default Lazy thread-safety mode, create runs at most once even under
            /// concurrent sends; if it throws, the exception is cached and rethrown on every later
            /// send.
            /// </summary>
            private readonly Lazy<IFileSender> _sender = new(create);

            /// <summary>
            /// Each call forwards to the same uploader, and the first call is the one that builds
            /// it.
            /// </summary>
            public Task SendFile(string name, Stream content) => _sender.Value.SendFile(name, content);
        }

        /// <summary>
        /// Settings are built at resolve time, so the device name comes from the system information
        /// available at that moment.
        /// </summary>
        private ErrorReportDataProvider CreateErrorReportDataProvider(IComponentContext context)
        {
            return new ErrorReportDataProvider(
                Options.Create(CreateErrorReportsSettings(context)),
                context.Resolve<ILocalGameRepository>(),
                context.Resolve<IActiveLicenseProvider>());
        }

        private ErrorReportsUploadService CreateErrorReportsUploadService(IComponentContext context)
        {
            return new ErrorReportsUploadService(
                Options.Create(CreateErrorReportsSettings(context)),
                context.Resolve<ILogger<ErrorReportsUploadService>>(),
                context.Resolve<IErrorReportsClient>(),
                new ZipFilePackager(),
                context.Resolve<IHttpClientFactory>());
        }

        /// <summary>
        /// Called once for each of the two services that need it, so they hold separate settings
        /// objects filled with the same values.
        /// </summary>
        private ErrorReportsSettings CreateErrorReportsSettings(IComponentContext context)
        {
            // The null-conditional leaves DeviceName null when no system information is returned,
            // instead of throwing.
            var deviceName = context.Resolve<ISystemInformationProvider>().GetSystemInformation()?.DeviceName;
            // League and sport come from the environment itself rather than its configuration, and
            // ApplicationName is the application type's Name().
            return new ErrorReportsSettings
            {
                MaxUploadSizeInMegabytes = Configuration.ErrorReportsMaxUploadSizeInMegabytes,
                MaxRetries = Configuration.ErrorReportsUploadMaxRetries,
                RetryInterval = Configuration.ErrorReportsUploadRetryInterval,
                League = Environment.GetLeague(),
                SportId = Environment.SportId,
                VersionInformation = Environment.ApplicationMetadata.VersionInfo,
                Environment = Environment.Details.Type.ToString(),
                DeviceName = deviceName,
                ApplicationDataDirectory = _directoryPath,
                ApplicationName = Environment.ApplicationMetadata.ApplicationType.Name()
            };
        }
    }
}
