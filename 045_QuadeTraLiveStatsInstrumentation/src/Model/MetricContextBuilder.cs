/*
 * Collects key-value pairs in order and turns them into a MetricContext when Build is called.
 */
using System.Collections.Generic;

namespace QuadeTra.LiveStats.Instrumentation.Model
{
    public class MetricContextBuilder
    {
        private readonly List<KeyValuePair<string, string>> contextValues = new List<KeyValuePair<string,string>>();

        public static MetricContextBuilder New()
        {
            return new MetricContextBuilder();
        }

        public MetricContextBuilder Add(string key, string value)
        {
            contextValues.Add(new KeyValuePair<string, string>(key, value));
            return this;
        }

        public MetricContext Build()
        {
            var context = new MetricContext();
            foreach (var contextValue in contextValues)
            {
                // The builder itself accepts the same key twice. Because the pairs go through
                // MetricContext.Add, such a duplicate makes Build throw rather than keep the last
                // value.
                context.Add(contextValue.Key, contextValue.Value);
            }
            return context;
        }
    }
}
