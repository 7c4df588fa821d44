/*
 * Supplies the basketball licence configuration, choosing the TV feed override from the league
 * passed to the constructor.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Autofac;
using QuadeTra.LiveStats.Basketball.Configuration;
using QuadeTra.LiveStats.Configuration.Environments;
using QuadeTra.LiveStats.DesktopBase.Modules;
using QuadeTra.LiveStats.Licensing.Models;
using Microsoft.Extensions.Options;

namespace QuadeTra.LiveStats.Basketball.DesktopApp.Modules
{
    [ExcludeFromCodeCoverage] // DI only
    internal sealed class LicensingRegistrationModule : DesktopBase.Modules.LicensingRegistrationModule
    {
        /// <summary>
        /// The league is fixed when the module is built and is read each time CreateLicenseConfig
        /// runs.
        /// </summary>
        private readonly League _league;

        public LicensingRegistrationModule(ILiveStatsEnvironment environment,
                                           League league) 
            : base(environment)
        {
            _league = league;
        }

        /// <summary>
        /// Options.Create wraps the new LicenseConfig directly, so no configuration binding is
        /// involved. Altavan sets the TV feed override to enabled and Fiba passes false.
        /// </summary>
        protected override IOptions<LicenseConfig> CreateLicenseConfig(IComponentContext context)
        {
            // Only ALTAVAN and FIBA are handled; any other league throws while the licence options
            // are being resolved rather than at startup.
            return _league switch
            {
                League.Altavan => Options.Create(new LicenseConfig(overrideTvFeedToEnabled: true)),
                League.Fiba => Options.Create(new LicenseConfig(overrideTvFeedToEnabled: false)),
                _ => throw new ArgumentOutOfRangeException(nameof(League), _league, string.Empty)
            };
        }
    }
}
