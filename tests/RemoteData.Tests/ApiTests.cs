/*
 * Tests AblyTokenProvider and ReleaseNotesProvider against in-memory clients with no network
 * calls. LiveAccess records the request it is given and returns a fixed TokenResponse.
 * ReleaseNotes returns the same result array for every query and also acts as the
 * HttpClientFactory for ReleaseNotesContentClient, whose requests go to the nested Content
 * handler. The release-notes test then checks which versions are kept and whether their content
 * was fetched.
 */
using System.Net;
using QuadeTra.LiveStats.Api;
using QuadeTra.LiveStats.Api.Clients;
using QuadeTra.LiveStats.Api.Settings;
using QuadeTra.LiveStats.LiveAccess.Client.V1;
using QuadeTra.LiveStats.LiveAccess.Contracts.V1;
using QuadeTra.LiveStats.ReleaseNotes.Client.V1;
using QuadeTra.LiveStats.ReleaseNotes.Contracts.V1;
using QuadeTra.LiveStats.RemoteData.Ably.Models;
using Microsoft.Extensions.Logging.Abstractions;
using Microsoft.Extensions.Options;
using Xunit;

namespace RemoteData.Tests;

public class ApiTests
{
    private sealed class LiveAccess : ILiveAccessClient
    {
        /// <summary>
        /// Holds the last request passed to GetLiveAccess, for the test to compare.
        /// </summary>
        public LiveAccessRequest Request { get; private set; }

        public Task<T> GetLiveAccess<T>(LiveAccessRequest request, string correlationId = null) where T : class
        {
            Request = request;
            // The cast goes through object because T is generic; a caller asking for any type but
            // TokenResponse would get InvalidCastException.
            return Task.FromResult((T)(object)new TokenResponse { AccessToken = "t", ChannelName = "domain-events-42" });
        }
    }

    private sealed class ReleaseNotes(params ReleaseNotesResult[] results) : IReleaseNotesClient, IHttpClientFactory
    {
        /// <summary>
        /// Holds the version argument of the last GetReleaseNotesAsync call.
        /// </summary>
        public string Version { get; private set; }

        public Task<ReleaseNotesResult[]> GetReleaseNotesAsync(int applicationId, int sportId, string league, string version = null,
            int? count = null, bool? includeDraft = null, string correlationId = null, CancellationToken cancellationToken = default)
        {
            Version = version;
            // The same array comes back whatever the arguments are.
            return Task.FromResult(results);
        }

        public Task CreateReleaseNotesAsync(int applicationId, int sportId, string league, CreateReleaseNotesRequest request,
            string correlationId = null, CancellationToken cancellationToken = default) => throw new NotSupportedException();

        public Task UpdateReleaseNotesAsync(int applicationId, int sportId, string league, string releaseVersion,
            UpdateReleaseNotesRequest request, string correlationId = null, CancellationToken cancellationToken = default) =>
            throw new NotSupportedException();

        public Task DeleteReleaseNotesAsync(int applicationId, int sportId, string league, string releaseVersion,
            string correlationId = null, CancellationToken cancellationToken = default) => throw new NotSupportedException();

        /// <summary>Serves the content of /notes/ok; everything else is not found.</summary>
        public HttpClient CreateClient(string name) => new(new Content());

        private sealed class Content : HttpMessageHandler
        {
            /// <summary>
            /// Only the path is matched, so any host works; "/notes/ok" answers 200 with a JSON
            /// title and content, and every other path answers 404.
            /// </summary>
            protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken) =>
                Task.FromResult(request.RequestUri!.AbsolutePath == "/notes/ok"
                    ? new HttpResponseMessage(HttpStatusCode.OK) { Content = new StringContent("{\"title\":\"2.3.1\",\"content\":\"Fixes\"}") }
                    : new HttpResponseMessage(HttpStatusCode.NotFound));
        }
    }

    [Fact]
    public async Task The_token_provider_asks_live_access_for_an_ably_token()
    {
        var liveAccess = new LiveAccess();

        var token = await new AblyTokenProvider(liveAccess).GetToken(new TokenRequest("Events", "42", "source-1", "1", "v1"));

        Assert.Equal("domain-events-42", token.ChannelName);
        // The string "Events" becomes LiveAccessFeedType.Events, the other values are passed
        // through in order, and the stream type is Ably.
        Assert.Equal(new LiveAccessRequest(LiveAccessFeedType.Events, "42", "source-1", "1", "v1", LiveAccessStreamType.Ably), liveAccess.Request);
    }

    [Fact]
    public async Task Release_notes_list_the_public_versions_with_their_content()
    {
        // The four results are public with content, draft, public whose content URL answers 404,
        // and an unsuccessful public one.
        var client = new ReleaseNotes(
            new ReleaseNotesResult { IsSuccess = true, Status = ReleaseNotesStatus.Public, Version = "2.3.1", ContentUrl = "http://notes/notes/ok" },
            new ReleaseNotesResult { IsSuccess = true, Status = ReleaseNotesStatus.Draft, Version = "2.4.0", ContentUrl = "http://notes/notes/ok" },
            new ReleaseNotesResult { IsSuccess = true, Status = ReleaseNotesStatus.Public, Version = "2.2.0", ContentUrl = "http://notes/notes/gone" },
            new ReleaseNotesResult { IsSuccess = false, Status = ReleaseNotesStatus.Public, Version = "2.1.0" });
        var settings = Options.Create(new ReleaseNotesSettings { SportId = 1, League = "L", ApplicationId = 5, Version = new Version(2, 3, 1) });
        var provider = new ReleaseNotesProvider(settings, client,
            new ReleaseNotesContentClient(NullLogger<ReleaseNotesContentClient>.Instance, client));

        var entries = await provider.GetReleaseNotesAsync(false);

        // The version from the settings, 2.3.1, is passed on to the client.
        Assert.Equal("2.3.1", client.Version);
        // The draft 2.4.0 is left out; the public entries keep their order even when the result
        // failed or its content is missing.
        Assert.Equal(["2.3.1", "2.2.0", "2.1.0"], entries.Select(e => e.Version));
        // 2.2.0 is marked unsuccessful because its content request gets 404, and 2.1.0 because the
        // result itself failed.
        Assert.Equal([true, false, false], entries.Select(e => e.IsSuccess));
        // The content is the "content" field of the JSON served for "/notes/ok".
        Assert.Equal("Fixes", entries[0].Content);
    }
}
