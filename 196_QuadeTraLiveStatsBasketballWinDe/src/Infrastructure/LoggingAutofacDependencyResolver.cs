/*
 * SignalR dependency resolver that behaves like the Autofac one but logs the requested type's full
 * name when resolution throws, then rethrows.
 */
using System;
using System.Collections.Generic;
using Autofac;
using Autofac.Integration.SignalR;
using QuadeTra.Logging;

namespace QuadeTra.LiveStats.Basketball.WinDesktop.Infrastructure
{
    public class LoggingAutofacDependencyResolver : AutofacDependencyResolver
    {
        private static readonly ILogger Logger = LoggerManager.GetLogger<LoggingAutofacDependencyResolver>();

        public LoggingAutofacDependencyResolver(ILifetimeScope lifetimeScope) : base(lifetimeScope)
        {
        }

        public override object GetService(Type serviceType)
        {
            try
            {
                return base.GetService(serviceType);
            }
            catch (Exception e)
            {
                Logger.Error(e, $"Failed to resolve dependency: {serviceType.FullName}");
                // Using throw; rather than throw e keeps the original stack trace for the caller.
                throw;
            }
        }

        public override IEnumerable<object> GetServices(Type serviceType)
        {
            try
            {
                // Only exceptions raised while the base call runs are caught and logged here.
                return base.GetServices(serviceType);
            }
            catch (Exception e)
            {
                Logger.Error(e, $"Failed to resolve dependency: {serviceType.FullName}");
                throw;
            }
        }
    }
}
