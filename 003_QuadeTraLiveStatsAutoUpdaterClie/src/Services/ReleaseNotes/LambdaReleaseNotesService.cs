/*
 * Fetches release notes with an HTTP GET to a base URL, building the query string from an
 * IVersionRangeQuery and deserialising the JSON body into a ReleaseNotesCollection. Each public
 * method picks a From or To range query, with or without a count, and the from-version overloads
 * also reverse the fetched collection before returning it. Any exception while building the
 * request, sending it or parsing the body is logged and replaced by an empty collection, so such
 * failures do not reach callers.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using System.Web;
using QuadeTra.Logging;
using QuadeTra.LiveStats.AutoUpdater.Client.Services.ReleaseNotes.Contracts;
using Newtonsoft.Json;

namespace QuadeTra.LiveStats.AutoUpdater.Client.Services.ReleaseNotes
{
    public class LambdaReleaseNotesService : IReleaseNotesService
    {
        private readonly string urlBase;

        private static readonly ILogger Logger = LoggerManager.GetLogger<LambdaReleaseNotesService>();
        
        public LambdaReleaseNotesService(string urlBase)
        {
            this.urlBase = urlBase;
        }

        public async Task<ReleaseNotesCollection> GetReleaseNotesTillLatestVersion(Version fromVersion)
        {
            return await FetchReleaseNotesReversed(new FromVersionRangeQuery(fromVersion));
        }

        public async Task<ReleaseNotesCollection> GetReleaseNotesTillLatestVersion(Version fromVersion, int count)
        {
            return await FetchReleaseNotesReversed(new FromVersionRangeQuery(fromVersion, count));
        }

        public async Task<ReleaseNotesCollection> GetReleaseNotesTillVersion(Version toVersion)
        {
            return await FetchReleaseNotes(new ToVersionRangeQuery(toVersion));
        }

        public async Task<ReleaseNotesCollection> GetReleaseNotesTillVersion(Version toVersion, int count)
        {
            return await FetchReleaseNotes(new ToVersionRangeQuery(toVersion, count));
        }

        private async Task<ReleaseNotesCollection> FetchReleaseNotesReversed(IVersionRangeQuery versionRangeQuery)
        {
            var releaseNotes = await FetchReleaseNotes(versionRangeQuery);
            // Calls Reverse on the fetched collection and returns that same instance rather than a
            // new one.
            releaseNotes.Reverse();
            return releaseNotes;
        }

        private async Task<ReleaseNotesCollection> FetchReleaseNotes(IVersionRangeQuery versionRangeQuery)
        {
            try
            {
                // A new HttpClient is created and disposed for every fetch.
                using (var client = new HttpClient())
                {
                    var response = await client.GetAsync(CreateRequestUri(versionRangeQuery));
                    // The body is parsed whatever the response status; if it deserialises to null
                    // or lacks releaseNotes, the next line throws and the catch below returns an
                    // empty collection.
                    var dto = await ReadResponseContentAs<ReleaseNotesResponseDto>(response);

                    return new ReleaseNotesCollection(dto.ReleaseNotes.Select(r => new ReleaseNotesResult(r.IsSuccess, r.Content, r.Version)));
                }
            }
            catch(Exception e)
            {
                Logger.Error(e, "Error while fetching release notes");
                return new ReleaseNotesCollection();
            }
        }

        private Uri CreateRequestUri(IVersionRangeQuery versionRangeQuery)
        {
            var queryString = CreateQuery(versionRangeQuery);
            return new Uri(this.urlBase + "?" + queryString);
        }

        private static string CreateQuery(IVersionRangeQuery versionRangeQuery)
        {
            // ParseQueryString on an empty string gives a writable collection whose ToString
            // URL-encodes and joins pairs with &; assigning by key replaces a repeated name
            // instead of duplicating it.
            var query = HttpUtility.ParseQueryString(string.Empty);

            foreach (var param in versionRangeQuery.ToQueryParams())
            {
                query[param.Key] = param.Value;
            }

            return query.ToString();
        }

        private static async Task<T> ReadResponseContentAs<T>(HttpResponseMessage response)
        {
            string content = await response.Content.ReadAsStringAsync();
            return JsonConvert.DeserializeObject<T>(content);
        }
    }
}
