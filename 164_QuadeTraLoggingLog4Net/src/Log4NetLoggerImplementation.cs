/*
 * Supplies loggers backed by a named log4net repository. Start can create the repository named by
 * Name and configure it from the XML file, which log4net then watches for changes. GetLogger looks
 * that repository up by Name, so it depends on Start or other code having created it first. Stop
 * can shut log4net down.
 */
using System;
using System.IO;
using log4net;
using log4net.Config;

namespace QuadeTra.Logging.Log4Net
{
    public class Log4NetLoggerImplementation : ILoggerImplementation
    {
        private readonly string configFilePath;
        private readonly bool automaticallyStartLog4Net;
        private readonly bool automaticallyStopLog4Net;
        public string Name { get; }

        public Log4NetLoggerImplementation(string configFilePath, bool automaticallyStartLog4Net = true, bool automaticallyStopLog4Net = true, string name = "Log4Net")
        {
            this.configFilePath = configFilePath;
            this.automaticallyStartLog4Net = automaticallyStartLog4Net;
            this.automaticallyStopLog4Net = automaticallyStopLog4Net;
            Name = name;
        }

        public void Start()
        {
            if (automaticallyStartLog4Net)
            {
                // CreateRepository fails if a repository with this name already exists, so calling
                // Start twice with the same Name throws.
                XmlConfigurator.ConfigureAndWatch(LogManager.CreateRepository(Name), new FileInfo(configFilePath));
            }
        }

        public void Stop()
        {
            if (automaticallyStopLog4Net)
            {
                // The shutdown is global: it closes every log4net repository, not only the one
                // named here.
                LogManager.Shutdown();
            }
        }

        public ILogger GetLogger(Type type)
        {
            return new Log4NetLogger(LogManager.GetLogger(Name, type));
        }
    }
}
