/*
 * Reads a report template as text from a resource embedded in the running assembly. The resource
 * is named by putting ReportsManager's namespace in front of the key, and an exception is thrown
 * if no such resource exists.
 */
using System.Reflection;

namespace QuadeTra.LiveStats.Football.ReportingService.Reports
{
    public sealed class TemplateUtils
    {
        public static string GetReportTemplate(string key)
        {
            // Embedded resource names are dot-joined, so the key has to carry any folder segments
            // and the file extension, separated by dots.
            var resourceName = $"{typeof(ReportsManager).Namespace}.{key}";

            using (Stream? stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(resourceName))
            {
                if (stream is null)
                {
                    throw new InvalidOperationException($"Unable to find '{resourceName}' as an embedded resource");
                }

                using (var reader = new StreamReader(stream))
                {
                    return reader.ReadToEnd();
                }
            }
        }
    }
}
