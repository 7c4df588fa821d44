/*
 * Checks that the remote data store client turns an HTTP error reply into one specific exception
 * type. Each case builds the client on an HttpClient whose handler returns a fixed status and JSON
 * body, calls GetFixture so the reply goes through the client's error handling, and compares the
 * exact type of what is thrown.
 */
using System.Net;
using System.Text;
using Microsoft.Extensions.Logging.Abstractions;
using Microsoft.Extensions.Options;
using QuadeTra.LiveStats.RemoteDataStore.Client.Legacy;
using QuadeTra.LiveStats.RemoteDataStore.Client.Legacy.Exceptions;
using QuadeTra.LiveStats.RemoteDataStore.DataContracts.Requests;
using Xunit;

namespace Domain.Tests;

public class RemoteDataStoreClientTests
{
    /// <summary>
    /// The handler ignores the request and returns the same status and UTF-8 JSON body for every
    /// call, so the client never reaches a network.
    /// </summary>
    private sealed class Answer(HttpStatusCode status, string json) : HttpMessageHandler
    {
        protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken) =>
            Task.FromResult(new HttpResponseMessage(status) { Content = new StringContent(json, Encoding.UTF8, "application/json") });
    }

    /// <summary>
    /// BadRequest with ErrorCode 1 expects ValidationException and with 102
    /// ArchivingInProgressException. A body with no ErrorCode expects the plain
    /// RemoteDataStoreClientException, and a 500 with an empty object expects
    /// InternalServerException.
    /// </summary>
    [Theory]
    [InlineData(HttpStatusCode.BadRequest, "{\"ErrorCode\":1,\"Message\":\"m\"}", typeof(ValidationException))]
    [InlineData(HttpStatusCode.BadRequest, "{\"ErrorCode\":102,\"Message\":\"m\"}", typeof(ArchivingInProgressException))]
    [InlineData(HttpStatusCode.BadRequest, "{\"Message\":\"m\"}", typeof(RemoteDataStoreClientException))]
    [InlineData(HttpStatusCode.InternalServerError, "{}", typeof(InternalServerException))]
    public async Task Api_errors_become_typed_exceptions(HttpStatusCode status, string json, Type expected)
    {
        // The base address only has to be an absolute URI the client can resolve its paths
        // against, because the handler answers whatever is asked.
        var client = new RemoteDataStoreClient(new HttpClient(new Answer(status, json)) { BaseAddress = new Uri("http://store.test/") },
            NullLogger<RemoteDataStoreClient>.Instance, Options.Create(new RemoteDataStoreClientOptions()));

        var ex = await Assert.ThrowsAnyAsync<Exception>(() => client.GetFixture(new GetFixtureRequest { FixtureId = "F1" }));

        // ThrowsAnyAsync accepts any exception, so the precise type is checked here; a subclass of
        // the expected type would fail this assertion.
        Assert.Equal(expected, ex.GetType());
    }
}
