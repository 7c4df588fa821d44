// Replacement of the Vibrant.InfluxDB.Client package (not served by any registry): the row type that
// QuadeTra.LiveStats.Instrumentation.InfluxDB fills, one point of a measurement with its tags and fields.
using System.Collections.Generic;

namespace Vibrant.InfluxDB.Client.Rows
{
    public class DynamicInfluxRow
    {
        public IDictionary<string, string> Tags { get; } = new SortedDictionary<string, string>(System.StringComparer.Ordinal);

        public IDictionary<string, object> Fields { get; } = new Dictionary<string, object>();
    }
}
