/*
 * Abstract base for a desktop application's entry point. Run first throws if another instance
 * already holds the single-instance check. It then resolves the profile folder and command-line
 * settings, gathers version and language data from the subclass, and builds application metadata
 * from the static configuration of T. The subclass supplies the bootstrapper, and the result of
 * its Start becomes the exit code. Dispose releases the instance check, the cancellation source
 * and any bootstrapper that Run created.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using QuadeTra.LiveStats.Configuration.Application;
using QuadeTra.LiveStats.Configuration.Configs;
using QuadeTra.LiveStats.Configuration.Environments;
using QuadeTra.LiveStats.Core.Versioning;
using QuadeTra.LiveStats.DataContracts;
using QuadeTra.LiveStats.DesktopBase.Exceptions;
using QuadeTra.LiveStats.DesktopBase.Properties;
using QuadeTra.LiveStats.Infrastructure;

namespace QuadeTra.LiveStats.DesktopBase
{
    /// <summary>
    /// The new() constraint on T is only declared; identifiers, names and licensing values are all
    /// read from Config&lt;T&gt;.AppConfig.
    /// </summary>
    public abstract class App<T> : IDisposable where T : new()
    {
        private readonly CommandLineOptions _commandLineOptions;
        /// <summary>
        /// Created in the constructor and handed to the bootstrapper, but owned here and disposed
        /// in Dispose.
        /// </summary>
        private readonly CancellationTokenSource _appCancellationTokenSource;
        private SingleInstanceChecker _singleInstanceChecker;
        private BootstrapperBase<T> _bootstrapper;

        protected App(CommandLineOptions commandLineOptions)
        {
            _commandLineOptions = commandLineOptions;
            _appCancellationTokenSource = new CancellationTokenSource();
        }

        public async Task<ExitCode> Run()
        {
            // This runs before the try block, so an ApplicationRunningException reaches the caller
            // as is instead of being wrapped in EnvironmentLoadException.
            EnsureSingleAppInstanceRunning();

            try
            {
                var profilePath = GetProfilePath(_commandLineOptions.ProfilePath);
                var environmentType = _commandLineOptions.GetEnvironmentType();
                var port = _commandLineOptions.GetWebHostPort();
                var isSupport = _commandLineOptions.IsSupport;
                var isDesktop = _commandLineOptions.IsDesktop;
                var versionInformation = GetVersionInformation();
                var supportedLanguages = GetSupportedLanguages();
                var defaultLanguage = GetDefaultLanguage();
                var languageMap = GetLanguageMap();

                // The negation of IsDesktop is passed here, so a desktop launch gives false for
                // that argument.
                var metadata = ApplicationMetadata.GetOrCreate(
                    Config<T>.AppConfig.ApplicationId,
                    Config<T>.AppConfig.ApplicationDisplayName,
                    Config<T>.AppConfig.ApplicationType,
                    Config<T>.AppConfig.BundleUpgradeCode,
                    defaultLanguage,
                    supportedLanguages,
                    languageMap,
                    versionInformation,
                    !isDesktop,
                    isSupport,
                    Config<T>.AppConfig.LicenseSource,
                    Config<T>.AppConfig.LicensingProductId);

                // Kept in a field so that Dispose can release it later, even after Start has
                // completed.
                _bootstrapper = CreateBootstrapper(metadata, _appCancellationTokenSource, profilePath, environmentType, port);

                return await _bootstrapper.Start();
            }
            catch (Exception ex)
            {
                // Wraps every failure from this block, including those thrown by the
                // bootstrapper's Start, and names the application in the message.
                throw new EnvironmentLoadException(string.Format(Resources.Error_ApplicationRun, Config<T>.AppConfig.ApplicationDisplayName), ex);
            }
        }

        protected abstract VersionInformation GetVersionInformation();

        protected abstract LanguageConfiguration[] GetSupportedLanguages();

        protected abstract IReadOnlyDictionary<LanguageDto, string> GetLanguageMap();

        protected abstract LanguageDto GetDefaultLanguage();

        protected abstract BootstrapperBase<T> CreateBootstrapper(IApplicationMetadata applicationMetadata, CancellationTokenSource appCancellation, string profilePath, EnvironmentType? environmentType, int? webHostPort);

        private static string GetProfilePath(string profilePath)
        {
            // location on filesystem for this application. Cannot be null
            string path = null;

            if (!string.IsNullOrWhiteSpace(profilePath))
            {
                path = profilePath;
                // If the value starts with a double quote, both the first and the last character
                // are dropped: "C:\Data" becomes C:\Data. A bare "" becomes empty and falls
                // through to the default below.
                if (path.Length >= 2 && path[0] == '"')
                {
                    path = path.Substring(1, path.Length - 2);
                }
            }

            if (string.IsNullOrWhiteSpace(path))
            {
                // Falls back to the local application data folder, then "QuadeTra", then
                // ProfileFolder, or ApplicationId when ProfileFolder is blank.
                path = System.IO.Path.Combine(System.Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "QuadeTra", string.IsNullOrWhiteSpace(Config<T>.AppConfig.ProfileFolder) ? Config<T>.AppConfig.ApplicationId : Config<T>.AppConfig.ProfileFolder);
            }

            return path;
        }

        private void EnsureSingleAppInstanceRunning()
        {
            _singleInstanceChecker = new SingleInstanceChecker(Config<T>.AppConfig.ApplicationDisplayName, true);
            if (!_singleInstanceChecker.IsTheOnlyInstance())
            {
                throw new ApplicationRunningException(string.Format(Resources.Error_ApplicationAlreadyRunning, Config<T>.AppConfig.ApplicationDisplayName));
            }
        }

        /// <summary>
        /// _bootstrapper is null if Run failed before CreateBootstrapper or was never called, hence
        /// the null-conditional call.
        /// </summary>
        public void Dispose()
        {
            ReleaseSingleInstanceChecker();
            _appCancellationTokenSource.Dispose();
            _bootstrapper?.Dispose();
        }

        private void ReleaseSingleInstanceChecker()
        {
            if (_singleInstanceChecker == null)
            {
                return;
            }

            // Any exception from disposing the checker is swallowed so that Dispose still goes on
            // to the token source and the bootstrapper. Clearing the field makes a repeated
            // Dispose skip this step.
            try
            {
                _singleInstanceChecker.Dispose();
            }
            catch
            {
            }
            finally
            {
                _singleInstanceChecker = null;
            }
        }
    }
}
