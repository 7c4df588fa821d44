/*
 * An Autofac module that receives the environment configuration at construction and keeps it in a
 * read-only field.
 */
using Autofac;
using Autofac.Core;
using QuadeTra.LiveStats.Basketball.Altavel.Configuration;
using QuadeTra.LiveStats.Basketball.Altavel.LocalStorage.StatisticianNetwork;
using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.Basketball.Altavel.WinDesktopApp.Infrastructure.DependencyRegistrations
{
    public class StatisticianNetworkRegistrationModule : Module
    {
        private readonly EnvironmentConfig configuration;

        public StatisticianNetworkRegistrationModule(EnvironmentConfig configuration)
        {
            this.configuration = configuration;
        }
    }
}
