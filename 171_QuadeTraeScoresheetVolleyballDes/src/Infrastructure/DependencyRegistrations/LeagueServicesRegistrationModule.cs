using System.Reflection;
using Module = Autofac.Module;
using Autofac;
using AutoMapper.Contrib.Autofac.DependencyInjection;
using Microsoft.Extensions.Options;
using QuadeTra.eScoresheet.Volleyball.Configuration;
using QuadeTra.eScoresheet.Volleyball.Connection;
using QuadeTra.eScoresheet.Volleyball.DesktopApp.Infrastructure;
using QuadeTra.eScoresheet.Volleyball.DesktopApp.Modules;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.Providers;
using QuadeTra.eScoresheet.Volleyball.LocalStorage.Providers;
using QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Training;
using QuadeTra.LiveStats.LocalStorage.LocalGames;
using QuadeTra.eScoresheet.Volleyball.Domain;
using QuadeTra.eScoresheet.Volleyball.Prematch;
using QuadeTra.eScoresheet.Volleyball.Prematch.Mappers;
using QuadeTra.eScoresheet.Volleyball.RemoteDataStore.Services;
using QuadeTra.LiveStats.Api.Settings;
using QuadeTra.LiveStats.Configuration.Environments;
using QuadeTra.LiveStats.DesktopBase;
using QuadeTra.LiveStats.DesktopBase.Modules;

namespace QuadeTra.eScoresheet.Volleyball.DesktopBase.Infrastructure.DependencyRegistrations
{
    /// <summary>
    /// The services of the newer volleyball program that the hubs (057) take and the shell's infrastructure
    /// modules don't register: that program's environment, local store, web API, authentication, remote data store,
    /// connection, time and reports storage modules on its league environment, over the program's assemblies. Its
    /// AppRegistrationModule is not registered whole, because the shell's modules already register its event
    /// handlers, process managers and services, which would then run twice; the prematch service, league ruleset,
    /// setup data and training game registrations are taken from it. This module is registered before the shell's
    /// modules, so where both register a service the shell's registration is the one resolved.
    /// </summary>
    public class LeagueServicesRegistrationModule : Module
    {
        private readonly LiveStatsEnvironment<League> _environment;
        private readonly SecretsProvider _secrets;

        public LeagueServicesRegistrationModule(LiveStatsEnvironment<League> environment, SecretsProvider secrets)
        {
            _environment = environment;
            _secrets = secrets;
        }

        protected override void Load(ContainerBuilder builder)
        {
            var assemblies = new[] { typeof(RemoteDataStoreSendingService).Assembly, typeof(VolleyballCommandHandler<>).Assembly, typeof(ConnectionStateAggregator).Assembly };

            builder.RegisterModule(new LiveStatsEnvironmentRegistrationModule<League>(_environment.ApplicationMetadata, _environment.Configuration, _environment));
            builder.RegisterModule(new InfrastructureRegistrationModule(_environment.ApplicationMetadata, _environment.Configuration));
            builder.RegisterModule(new WebapiRegistrationModule(_environment, _secrets));
            builder.RegisterModule(new AuthenticationRegistrationModule(_environment));
            builder.RegisterModule(new RemoteDataStoreRegistrationModule(_environment, assemblies));
            builder.RegisterModule(new ConnectionRegistrationModule(_environment, assemblies));
            builder.RegisterModule(new SynchronizationRegistrationModule(_environment));
            builder.RegisterModule(new ReportingRegistrationModule(_environment, Assembly.GetEntryAssembly()));

            builder.RegisterInstance(Options.Create(new PrematchSettings
            {
                SportId = _environment.Configuration.SportId,
                League = _environment.GetLeague(),
                ApplicationId = (int)_environment.ApplicationMetadata.ApplicationType,
            }));
            builder.RegisterType<PrematchService>().AsImplementedInterfaces().SingleInstance();
            builder.RegisterAutoMapper(false, typeof(PrematchProfile).Assembly);
            builder.Register(_ => new LeagueRulesetProvider(RulesetLoader.LoadLeagueRuleset(_environment.League))).AsSelf().AsImplementedInterfaces().SingleInstance();
            builder.Register(c => new SetupDataV1Provider(c.Resolve<ILocalGameRepository>())).AsImplementedInterfaces().SingleInstance();
            builder.RegisterType<TrainingGameGenerator>().AsSelf();
            base.Load(builder);
        }
    }
}
