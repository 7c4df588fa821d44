/*
 * Checks that the log4net-backed logger maps each of its five levels onto the log4net level of the
 * same name. A temporary config file sends every event to one in-memory appender in a repository
 * named "core-tests". The test then reads the recorded events back in the order they were logged.
 */
using log4net;
using log4net.Appender;
using QuadeTra.Logging.Log4Net;
using Xunit;

namespace Core.Tests;

public class LoggingTests
{
    [Fact]
    public void Log4Net_logger_writes_each_level_to_the_matching_log4net_level()
    {
        var config = Path.GetTempFileName();
        File.WriteAllText(config, "<log4net><appender name=\"m\" type=\"log4net.Appender.MemoryAppender\" />" +
                                  "<root><level value=\"ALL\" /><appender-ref ref=\"m\" /></root></log4net>");
        // Passing false for the automatic stop leaves the repository running, so the finally block
        // shuts it down by name itself before deleting the config file.
        var implementation = new Log4NetLoggerImplementation(config, automaticallyStopLog4Net: false, name: "core-tests");
        implementation.Start();
        try
        {
            var logger = implementation.GetLogger(typeof(LoggingTests));
            logger.Error("e {0}", 1);
            logger.Warn("w");
            logger.Notice("n");
            logger.Info("i");
            logger.Debug("d");

            var appender = (MemoryAppender)LogManager.GetRepository("core-tests").GetAppenders().Single();
            Assert.Equal(new[] { "ERROR e 1", "WARN w", "NOTICE n", "INFO i", "DEBUG d" },
                appender.GetEvents().Select(e => e.Level.Name + " " + e.RenderedMessage));
            Assert.True(logger.IsNoticeEnabled);
        }
        finally
        {
            LogManager.GetRepository("core-tests").Shutdown();
            File.Delete(config);
        }
    }
}
