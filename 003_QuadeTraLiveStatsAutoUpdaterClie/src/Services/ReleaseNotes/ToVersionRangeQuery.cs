using System;
using System.Collections.Generic;
using System.Linq;

namespace QuadeTra.LiveStats.AutoUpdater.Client.Services.ReleaseNotes
{
    /// <summary>
    /// Query for notes up to toVersion, optionally capped by limit.
    /// </summary>
    public class ToVersionRangeQuery : IVersionRangeQuery
    {
        private readonly Version toVersion;
        private readonly int? limit;

        public ToVersionRangeQuery(Version toVersion)
        {
            this.toVersion = toVersion;
        }

        public ToVersionRangeQuery(Version toVersion, int limit) : this(toVersion)
        {
            this.limit = limit;
        }

        public KeyValuePair<string, string>[] ToQueryParams()
        {
            return EnumerateQueryParams().ToArray();
        }

        private IEnumerable<KeyValuePair<string, string>> EnumerateQueryParams()
        {
            // toVersion must be non-null. Example: 2.0.1 with limit 3 yields toVersion=2.0.1 and
            // limit=3.
            yield return new KeyValuePair<string, string>(QueryParameterNames.ToVersion, toVersion.ToString());

            if (limit != null)
            {
                yield return new KeyValuePair<string, string>(QueryParameterNames.Limit, limit.Value.ToString());
            }
        }
    }
}
