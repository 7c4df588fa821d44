/*
 * Base for backends. It caches one logger per type, built by the subclass's CreateLogger, and
 * keeps a one-way lifecycle of Start then Stop, running the subclass hooks under the lock. Before
 * Start and after Stop, GetLogger returns the shared disabled logger, so calls through it do
 * nothing. A stopped instance cannot be started again.
 */
using System;
using System.Collections.Generic;

namespace QuadeTra.Logging
{
    public abstract class LoggerImplementationBase : ILoggerImplementation
    {
        private readonly Dictionary<Type, ILogger> loggersCache = new Dictionary<Type, ILogger>();
        private readonly object lockObject = new object();

        /// <summary>
        /// Together these allow only not started, then started, then stopped.
        /// </summary>
        private bool isStarted;
        private bool isStopped;

        public abstract string Name { get; }

        protected abstract ILogger CreateLogger(Type type);

        public ILogger GetLogger(Type type)
        {
            // The cache is skipped here, so loggers created before Stop are no longer handed out
            // after it.
            if (!isStarted || isStopped)
            {
                return DisabledLogger.Instance;
            }

            // Looked up and created under the lock, because the dictionary is not safe to read
            // while another thread adds, and so two threads never both create and add a logger
            // for one type, which would make Add throw.
            lock (lockObject)
            {
                if (loggersCache.TryGetValue(type, out var logger))
                {
                    return logger;
                }

                // CreateLogger runs with the lock held, so other threads that ask for any type
                // wait until it returns.
                logger = CreateLogger(type);

                loggersCache.Add(type, logger);

                return logger;
            }
        }

        public void Start()
        {
            lock (lockObject)
            {
                if (isStopped)
                {
                    throw new InvalidOperationException("LoggerStore is already stopped");
                }

                if (isStarted)
                {
                    throw new InvalidOperationException("LoggerStore is already started");
                }

                // The hook runs before the flag is set. If it throws, isStarted stays false and
                // Start can be tried again.
                StartLogging();
                isStarted = true;
            }
        }

        /// <summary>
        /// Empty by default; called under the lock by the first Start that succeeds.
        /// </summary>
        protected virtual void StartLogging()
        {
        }

        public void Stop()
        {
            lock (lockObject)
            {
                if (isStopped)
                {
                    throw new InvalidOperationException("LoggerStore is already stopped");
                }

                if (!isStarted)
                {
                    throw new InvalidOperationException("LoggerStore is not started");
                }

                // If StopLogging throws, isStopped stays false, so the instance stays started and
                // GetLogger keeps serving cached loggers.
                StopLogging();
                isStopped = true;
            }
        }

        protected virtual void StopLogging()
        {
        }
    }
}
