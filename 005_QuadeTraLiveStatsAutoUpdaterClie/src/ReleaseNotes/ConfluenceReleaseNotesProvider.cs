/*
 * Fetches release notes for one or more versions from Confluence, using a CQL search for children
 * of a fixed parent page whose titles equal the prefixed version strings. GetReleaseNotes builds a
 * map from prefixed title to version, and FetchReleaseNotes issues one GET with Basic credentials.
 * The JSON results are then mapped back to the caller's versions in the caller's order. A version
 * with no matching page becomes a failure entry carrying FailureMessage. An exception anywhere in
 * the pipeline turns every requested version into a failure instead of propagating.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;

using QuadeTra.LiveStats.AutoUpdater.Client.Services.ReleaseNotes.DataContracts.Confluence;
using QuadeTra.Logging;

using Newtonsoft.Json;

namespace QuadeTra.LiveStats.AutoUpdater.Client.Services.ReleaseNotes
{
   public class ConfluenceReleaseNotesProvider : IReleaseNotesProvider
   {
      private const string FailureMessage = "<b>Failed<b>";
      private static readonly ILogger Logger = LoggerManager.GetLogger<ConfluenceReleaseNotesProvider>();

      private readonly int parentPageId;
      private readonly string confluenceHostBase;
      private readonly string userName;
      private readonly string password;
      private readonly string versionPrefix;

      public ConfluenceReleaseNotesProvider(int parentPageId, string confluenceHostBase, string userName, string password)
         : this(parentPageId, confluenceHostBase, userName, password, string.Empty)
      {
      }

      public ConfluenceReleaseNotesProvider(int parentPageId, string confluenceHostBase, string userName, string password, string versionPrefix)
      {
         this.parentPageId = parentPageId;
         this.confluenceHostBase = confluenceHostBase;
         this.userName = userName;
         this.password = password;

         // A null prefix is treated as empty, so titles are then matched against the bare version
         // strings.
         this.versionPrefix = versionPrefix ?? string.Empty;
      }

      public async Task<ReleaseNotesCollection> GetReleaseNotes(string version)
      {
         if (string.IsNullOrEmpty(version))
         {
            throw new ArgumentException("Invalid version: cannot be null or empty", nameof(version));
         }

         return await GetReleaseNotes(new[] { version });
      }

      public async Task<ReleaseNotesCollection> GetReleaseNotes(string[] versions)
      {
         if (versions == null || versions.Length == 0)
         {
            throw new ArgumentException("Invalid versions collection: cannot be null or empty", nameof(versions));
         }

         try
         {
            // Distinct avoids duplicate keys, which ToDictionary would reject. Example: prefix "v"
            // with versions ["1.2", "1.2", "1.3"] gives keys "v1.2" and "v1.3", mapping back to
            // "1.2" and "1.3".
            var versionsWithPrefix = versions.Distinct().ToDictionary(v => this.versionPrefix + v, v => v);

            // The search result limit is set to the number of distinct titles requested.
            var result = await FetchReleaseNotes(versionsWithPrefix.Keys, versionsWithPrefix.Count);
            // Any exception from reading, deserializing or mapping the response, whatever its
            // status code, falls to the catch below.
            string json = await result.Content.ReadAsStringAsync();

            var releaseNotesDto = JsonConvert.DeserializeObject<ConfluenceReleaseNotesDto>(json).Results;

            // Passing the original array, not the distinct keys, keeps the caller's order and
            // gives each duplicate input its own result.
            return new ReleaseNotesCollection(MapResultsToSuccessOrFailure(releaseNotesDto, versions, versionsWithPrefix));
         }
         catch (Exception exception)
         {
            Logger.Notice(exception, "Failed to get release notes.");
            return new ReleaseNotesCollection(ConstructFailure(versions));
         }
      }

      private async Task<HttpResponseMessage> FetchReleaseNotes(IEnumerable<string> versions, int limit)
      {
         // GetAsync buffers the whole response body by default, which is why the caller can still
         // read the content after this client is disposed.
         using (var httpClient = new HttpClient())
         {
            httpClient.BaseAddress = new Uri(confluenceHostBase);
            AddAuthorizationHeader(httpClient);

            string cqlQuery = ConstructCqlQuery(versions);

            // The CQL text is already percent-encoded piece by piece, so it is placed into the
            // query string as is.
            return await httpClient.GetAsync($"/wiki/rest/api/content/search?cql={cqlQuery}&expand=body.styled_view&limit={limit}");
         }
      }

      private void AddAuthorizationHeader(HttpClient client)
      {
         // Builds the Basic scheme value: Base64 of "user:password" encoded as ISO-8859-1 bytes.
         var encoding = Encoding.GetEncoding("ISO-8859-1");
         string format = this.userName + ":" + password;
         var credentialsInBase64 = Convert.ToBase64String(encoding.GetBytes(format));
         client.DefaultRequestHeaders.Add("Authorization", "Basic " + credentialsInBase64);
      }

      private static ReleaseNotesResult[] MapResultsToSuccessOrFailure(
         ConfluenceReleaseNoteDto[] releaseNotes,
         string[] orderedVersions,
         Dictionary<string, string> versionsWithPrefix)
      {
         var releaseNotesByVersion = new Dictionary<string, ReleaseNotesResult>();
         foreach (var releaseNote in releaseNotes)
         {
            // Titles must match a prefixed key exactly. An unknown title makes the indexer throw
            // KeyNotFoundException, which sends the whole request to the failure path.
            string version = versionsWithPrefix[releaseNote.Title];
            // If two returned pages carry the same title, the later one overwrites the earlier.
            releaseNotesByVersion[version] = new ReleaseNotesResult(true, releaseNote.Body.Storage.Value, version);
         }

         return orderedVersions.Select(v => GetReleaseNoteOrFailure(releaseNotesByVersion, v)).ToArray();
      }

      private static ReleaseNotesResult GetReleaseNoteOrFailure(Dictionary<string, ReleaseNotesResult> releaseNotes, string version)
      {
         return releaseNotes.TryGetValue(version, out var releaseNote) ? releaseNote : ConstructFailure(version);
      }

      private static ReleaseNotesResult ConstructFailure(string version)
      {
         return new ReleaseNotesResult(false, FailureMessage, version);
      }

      private static ReleaseNotesResult[] ConstructFailure(string[] versions)
      {
         return versions.Select(v => new ReleaseNotesResult(false, FailureMessage, v)).ToArray();
      }

      private string ConstructCqlQuery(IEnumerable<string> versions)
      {
         // Example: parent page 42, prefix "v" and versions ["1.2"] produce
         // parent='42'%20AND%20title%20IN%20('v1.2').
         return And(Equal("parent", parentPageId), In("title", versions));
      }

      private static string Equal(string parameter, object value)
      {
         return $"{parameter}='{value}'";
      }

      private static string And(string left, string right)
      {
         // Spaces are written as %20 because the result goes into the URL query string verbatim.
         return $"{left}%20AND%20{right}";
      }

      private static string In(string parameter, IEnumerable<string> values)
      {
         string valuesSeparatedByComma = string.Join(",", values.Select(v => $"'{EscapeCqlValue(v)}'"));
         return $"{parameter}%20IN%20({valuesSeparatedByComma})";
      }

      private static string EscapeCqlValue(string value)
      {
         // Backslashes are doubled before quotes are escaped, so the backslash added for a quote
         // is not doubled again. Example: it's becomes it\'s before percent-encoding. Null becomes
         // an empty value.
         string escaped = (value ?? string.Empty).Replace("\\", "\\\\").Replace("'", "\\'");
         return Uri.EscapeDataString(escaped);
      }
   }
}
