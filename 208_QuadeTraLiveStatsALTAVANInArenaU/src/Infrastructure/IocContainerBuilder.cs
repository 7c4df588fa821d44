/*
 * Builds the Autofac container from the Configuration. The two modules add the services and the
 * auto-updater, and then the navigation pieces, the views and their view models are registered.
 * RegionManager later resolves the registered views from this container when it navigates or opens
 * a dialog.
 */
using System;
using Autofac;
using QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Infrastructure.AutoUpdates;
using QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Infrastructure.Configurations;
using QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Infrastructure.Wpf.Navigation;
using QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Visuals.Abouts;
using QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Visuals.Connections;
using QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Visuals.Connections.Edits;
using QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Visuals.Errors;
using QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Visuals.Shells;
using QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Visuals.SportsSelections;
using QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Visuals.Statuses;

namespace QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Infrastructure
{
    /// <summary>
    /// Builds the program's container: services, auto-updater, navigation, views and view models.
    /// Pages and dialogs are new on every resolve; the shell and the region manager are single.
    /// </summary>
    public class IocContainerBuilder
    {
        public IContainer Create(Configuration configuration)
        {
            var builder = new ContainerBuilder();

            // Both modules get the same Configuration object. ServicesRegistrationModule also
            // provides the IApplicationInformation that the updater module's CreateAutoUpdater
            // resolves.
            builder.RegisterModule(new ServicesRegistrationModule(configuration));
            builder.RegisterModule(new AutoUpdaterRegistrationModule(configuration));

            // RegionManager keeps the page currently shown, so it must be a single instance; a
            // second instance would not tell the old page that it had been left.
            builder.RegisterType<RegionManager>().AsSelf().SingleInstance();
            builder.RegisterType<Shell>().AsSelf().SingleInstance();
            builder.RegisterType<ShellViewModel>().AsSelf().SingleInstance();

            foreach (var type in new[]
                     {
                         typeof(SportsSelectionView), typeof(SportsSelectionViewModel),
                         typeof(StatusView), typeof(StatusViewModel),
                         typeof(ConnectionsView), typeof(ConnectionsViewModel),
                         typeof(ConnectionEditView), typeof(ConnectionEditViewModel),
                         typeof(ErrorView), typeof(ErrorViewModel),
                         typeof(AboutView), typeof(AboutViewModel),
                     })
            {
                // Each type is registered only under its own class, so callers must resolve the
                // concrete view or view model type, as RegionManager.NavigateTo<TView> does.
                builder.RegisterType(type).AsSelf();
            }

            return builder.Build();
        }
    }
}
