/*
 * Combines two header sequences into a new dictionary in which primary entries always win: a
 * secondary key that is already present is dropped with a warning log instead of overwriting the
 * entry or throwing.
 */
using System.Collections.Generic;
using System.Linq;
using QuadeTra.Logging;

namespace QuadeTra.LiveStats.Messaging.ServiceBus
{
    public static class HeaderMerger
    {
        private static readonly ILogger Log = LoggerManager.GetLogger(typeof (HeaderMerger));

        public static IDictionary<string, string> Merge(IEnumerable<KeyValuePair<string, string>> primary,
                                                        IEnumerable<KeyValuePair<string, string>> secondary)
        {
            // ToDictionary throws if primary itself repeats a key. For example, primary {a:1} and
            // secondary {a:2, b:3} give {a:1, b:3}.
            var mergedResults = primary.ToDictionary(x => x.Key, x => x.Value);

            foreach (var header in secondary)
            {
                if (!mergedResults.ContainsKey(header.Key))
                {
                    mergedResults.Add(header.Key, header.Value);
                }
                else
                {
                    Log.Warn("User specified header already exists in headers, ignoring it. Key: {0}, Value: {1}", header.Key, header.Value);
                }
            }
            return mergedResults;
        }
    }
}
