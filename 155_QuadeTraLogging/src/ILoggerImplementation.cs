/*
 * A named logging backend with Start and Stop that hands out loggers per type.
 */
using System;

namespace QuadeTra.Logging
{
    public interface ILoggerImplementation
    {
        string Name { get; }

        void Start();

        void Stop();

        ILogger GetLogger(Type type);
    }
}
