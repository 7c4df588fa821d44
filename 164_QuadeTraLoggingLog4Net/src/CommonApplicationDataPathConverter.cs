/*
 * Writes a shared data folder into log4net pattern output: the value of the ProgramData
 * environment variable on Windows, and HOME on other platforms.
 */
using System;
using System.Runtime.InteropServices;
using System.IO;
using log4net.Util;

namespace QuadeTra.Logging.Log4Net
{
    public class CommonApplicationDataPathConverter : PatternConverter
    {
        protected override void Convert(TextWriter writer, object state)
        {
            string environmentVariableToFetch = RuntimeInformation.IsOSPlatform(OSPlatform.Windows) ? "ProgramData" : "HOME";
            var path = Environment.GetEnvironmentVariable(environmentVariableToFetch);
            // If the chosen variable is unset, the lookup yields null and nothing is written.
            writer.Write(path);
        }
    }
}
