/*
 * Static registry that ties backends to per-type facades. GetLogger hands out one LoggerFacade per
 * type, loaded with every backend registered so far. AddLogger pushes a new backend into every
 * existing facade and starts it if the manager is already started. Start starts the registered
 * backends; Shutdown empties every facade, then stops and forgets all backends; Reset clears the
 * flags so Start can run again. Only facade creation takes a lock; the backend list and the flags
 * are used without one.
 */
using System;
using System.Collections.Generic;

namespace QuadeTra.Logging
{
    public static class LoggerManager
    {
        /// <summary>
        /// Backends in registration order; facades and Start follow this order.
        /// </summary>
        private static readonly List<ILoggerImplementation> LoggerImplementations = new List<ILoggerImplementation>();
        private static readonly Dictionary<Type, LoggerFacade> LoggerFacades = new Dictionary<Type, LoggerFacade>();
        private static readonly object LoggerFacadeCreationLock = new object();

        private static bool isStarted;
        private static bool isStopped;

        public static void AddLogger(ILoggerImplementation loggerImplementation)
        {
            LoggerImplementations.Add(loggerImplementation);

            // Facades created earlier also get the backend, so loggers already handed out begin
            // writing to it.
            foreach (var loggerFacade in LoggerFacades)
            {
                loggerFacade.Value.AddLoggerImplementation(loggerImplementation);
            }

            // A backend added after Start is started at once. One added before Start is started by
            // Start.
            if (isStarted)
            {
                loggerImplementation.Start();
            }
        }

        public static void Start()
        {
            // Only isStarted is checked, so Start after Shutdown is allowed. Shutdown cleared the
            // backends, so only those added since are started.
            if (isStarted)
            {
                throw new InvalidOperationException("LoggerManager is already started");
            }

            // If one backend's Start throws, the loop ends there and isStarted stays false.
            foreach (var loggerImplementation in LoggerImplementations)
            {
                loggerImplementation.Start();
            }

            isStarted = true;
            isStopped = false;
        }

        public static void Shutdown()
        {
            // A second call does nothing. A call before Start still clears the facades and tries
            // each Stop; LoggerImplementationBase throws there, and the catch below handles it.
            if (isStopped) return;

            // Facades are emptied first, so they stop forwarding before any backend is stopped.
            foreach (var keyValuePair in LoggerFacades)
            {
                try
                {
                    keyValuePair.Value.ClearLoggerImplementations();
                }
                catch (Exception ex)
                {
                    System.Diagnostics.Debug.WriteLine(ex.Message);
                }
            }
            
            // Each Stop has its own try, so one failing backend does not keep the rest from
            // stopping.
            foreach (var loggerImplementation in LoggerImplementations)
            {
                try
                {
                    loggerImplementation.Stop();
                }
                catch (Exception ex)
                {
                    System.Diagnostics.Debug.WriteLine(ex.Message);
                }
            }

            // Facades stay cached but empty; a later AddLogger fills them again.
            LoggerImplementations.Clear();

            isStopped = true;
            isStarted = false;
        }

        public static void Reset()
        {
            // Reset leaves isStopped false, so a later Shutdown runs in full again.
            if (!isStopped)
            {
                Shutdown();
            }

            isStarted = false;
            isStopped = false;
        }

        public static ILogger GetLogger<T>()
        {
            return GetLogger(typeof(T));
        }

        public static ILogger GetLogger(Type type)
        {
            // Look up and create under the lock, so one facade per type exists and concurrent
            // callers share it.
            LoggerFacade facade;
            lock (LoggerFacadeCreationLock)
            {
                if (!LoggerFacades.TryGetValue(type, out facade))
                {
                    facade = new LoggerFacade(type);
                    foreach (var loggerImplementation in LoggerImplementations)
                    {
                        facade.AddLoggerImplementation(loggerImplementation);
                    }

                    LoggerFacades.Add(type, facade);
                }
            }

            return facade;
        }        

        /// <summary>
        /// Returns the same facade as GetLogger and adds no throttling.
        /// </summary>
        public static ILogger GetThrottledLogger(Type type)
        {
            return GetLogger(type);
        }
    }
}
