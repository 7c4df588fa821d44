/*
 * A SignalR dependency resolver over an Autofac lifetime scope. It logs each resolution failure
 * with the requested type's full name and then rethrows, so callers still see the original
 * exception.
 */
using System;
using System.Collections.Generic;
using Autofac;
using Autofac.Integration.SignalR;
using QuadeTra.Logging;

namespace QuadeTra.LiveStats.DesktopBase.AspNet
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
            catch (Exception ex)
            {
                Logger.Error(ex, "Failed to resolve dependency: {0}", serviceType.FullName);
                // A bare throw keeps the original exception and its stack trace.
                throw;
            }
        }

        public override IEnumerable<object> GetServices(Type serviceType)
        {
            try
            {
                // Only exceptions raised while the base call runs reach this handler.
                return base.GetServices(serviceType);
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "Failed to resolve dependency: {0}", serviceType.FullName);
                throw;
            }
        }
    }
}
