/*
 * A string-to-string map of extra dimensions attached to a metric. It can be enumerated as
 * key-value pairs and printed for log output.
 */
using System.Collections.Generic;
using System.Text;

namespace QuadeTra.LiveStats.Instrumentation.Model
{
    public class MetricContext : IEnumerable<KeyValuePair<string, string>>
    {
        private readonly Dictionary<string, string> contexts = new Dictionary<string, string>();
        
        public int Count => contexts.Count;

        public IEnumerator<KeyValuePair<string, string>> GetEnumerator()
        {
            return contexts.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public void Add(string key, string value)
        {
            // Throws on a duplicate key, whereas the indexer setter overwrites; use the indexer to
            // replace a value.
            contexts.Add(key, value);
        }

        public bool Remove(string key)
        {
            return contexts.Remove(key);
        }

        public bool TryGetValue(string key, out string value)
        {
            return contexts.TryGetValue(key, out value);
        }
        
        public string this[string key]
        {
            // The getter throws for a missing key; TryGetValue avoids that.
            get { return contexts[key]; }
            set { contexts[key] = value; }
        }
        
        /// <summary>
        /// Builds a new context from this one first and then parent, so the parent's value wins
        /// where both have a key. For example, {a:1,b:2} merged with parent {b:3} gives {a:1,b:3}.
        /// Neither input is changed, and a null parent throws as soon as it is enumerated.
        /// </summary>
        internal MetricContext Merge(MetricContext parent)
        {
            var result = new MetricContext();
            foreach (var pair in this)
            {
                result[pair.Key] = pair.Value;
            }
            foreach (var pair in parent)
            {
                result[pair.Key] = pair.Value;
            }
            return result;
        }

        public override string ToString()
        {
            var stringBuilder = new StringBuilder();
            stringBuilder.Append("MetricContext[");
            foreach (var pair in contexts)
            {
                // An empty context prints MetricContext[], and {a:1} prints
                // MetricContext[Key:a,Value:1;].
                stringBuilder.Append("Key:" + pair.Key + ",Value:" + pair.Value + ";");
            }
            stringBuilder.Append("]");
            return stringBuilder.ToString();
        }
    }
}
