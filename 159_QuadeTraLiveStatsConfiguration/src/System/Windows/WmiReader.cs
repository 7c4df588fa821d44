/*
 * Runs WQL queries of the form SELECT * FROM class [WHERE filter] in the root\CIMV2 namespace and
 * wraps each result row in a WmiObject. Where stores the filter on the same reader and returns it,
 * so the filter applies to every later Get. Get is an iterator: the query runs only when
 * enumeration starts, and again on each new enumeration. WmiObject getters log conversion failures
 * and return null or default instead of throwing.
 */
using System.Collections.Generic;
using System.Management;
using QuadeTra.Logging;

namespace QuadeTra.LiveStats.Configuration.System.Windows;

/// <summary>
/// Class to retrieve a list of information from a WMI object.
/// </summary>
/// <example>
/// This sample shows how to call the <see cref="WmiReader"/>.
/// <code>
/// WmiReader reader = new WmiReader("Win32_OperatingSystem");
/// var system = reader.Where("condition").Get().FirstOrDefault();
/// string productVersion = system.Get("version");
/// </code>
/// </example>
internal sealed class WmiReader
{
    private static readonly ILogger _logger = LoggerManager.GetLogger<WmiReader>();
    private const string ManagementScope = @"root\CIMV2";

    private readonly string _objectStore;
    private string _filter;

    public WmiReader(string objectStore)
    {
        _objectStore = objectStore;
    }

    public WmiReader Where(string queryFilter)
    {
        _filter = queryFilter;
        return this;
    }

    public IEnumerable<WmiObject> Get()
    {
        // With a filter this becomes, for example, "SELECT * FROM Win32_Processor WHERE
        // (Availability <= 4) ...".
        var queryResult = $"SELECT * FROM {_objectStore}";
        if (!string.IsNullOrEmpty(_filter))
        {
            queryResult = $"{queryResult} WHERE {_filter}";
        }
        var searcher = new ManagementObjectSearcher(ManagementScope, queryResult);
        var list = searcher.Get();
        foreach (var unsafeAreasColorProperty in list)
        {
            yield return new WmiObject(unsafeAreasColorProperty);
        }
    }

    /// <summary>
    /// Wraps one WMI result row and reads its properties by name.
    /// </summary>
    public sealed class WmiObject
    {
        private readonly ManagementBaseObject _baseObject;

        public WmiObject(ManagementBaseObject baseObject)
        {
            _baseObject = baseObject;
        }

        /// <summary>
        /// Converts the property to a string. A missing, null or unconvertible value yields null.
        /// </summary>
        public string Get(string key)
        {
            try
            {
                var propertyValue = _baseObject[key];
                if (propertyValue != null)
                {
                    return (string)Convert.ChangeType(propertyValue, typeof(string));
                }
            }
            catch (Exception ex)
            {
                _logger.Warn(ex, "Couldn't convert value of WMI Object property {0} to string.", key);
            }

            return null;
        }

        /// <summary>
        /// A null value or a failed conversion yields default(T), so 0 for numeric types, which
        /// callers cannot tell apart from a real zero.
        /// </summary>
        public T Get<T>(string key) where T : struct
        {
            try
            {
                var propertyValue = _baseObject[key];
                if (propertyValue != null)
                {
                    return (T)Convert.ChangeType(propertyValue, typeof(T));
                }
            }
            catch (Exception ex)
            {
                _logger.Warn(ex, "Couldn't convert value of WMI Object property {0} to {1}.", key, typeof(T).Name);
            }

            return default(T);
        }
    }
}
