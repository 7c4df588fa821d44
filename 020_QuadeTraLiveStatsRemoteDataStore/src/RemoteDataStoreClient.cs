using System;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.RemoteDataStore.DataContracts.Requests;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using QuadeTra.LiveStats.RemoteDataStore.Client.Legacy.Exceptions;
using QuadeTra.LiveStats.RemoteDataStore.DataContracts.Responses;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;

namespace QuadeTra.LiveStats.RemoteDataStore.Client.Legacy
{
    /// <summary>
    /// Remote Data Store client.
    /// </summary>
    public class RemoteDataStoreClient : IRemoteDataStoreClient
    {
        /// <summary>
        /// The allowed max data length for data per one fixture.
        /// </summary>
        private const int MaxDataLength = 200000;

        /// <summary>
        /// http client.
        /// </summary>
        private readonly HttpClient _httpClient;

        /// <summary>
        /// logger.
        /// </summary>
        private readonly ILogger<RemoteDataStoreClient> _logger;

        /// <summary>
        /// The _application key.
        /// </summary>
        private readonly string _applicationKey;

        /// <summary>
        /// The _is hash check enforced.
        /// </summary>
        private readonly bool _isHashCheckEnforced;

        /// <summary>
        /// serializer.
        /// </summary>
        private readonly ContractSerializer _serializer = new ContractSerializer();

        /// <summary>
        /// Initializes a new instance of the <see cref="RemoteDataStoreClient" /> class.
        /// </summary>
        /// <param name="httpClient">The HTTP client.</param>
        /// <param name="logger">The logger.</param>
        /// <param name="options">The options.</param>
        public RemoteDataStoreClient(HttpClient httpClient, ILogger<RemoteDataStoreClient> logger, IOptions<RemoteDataStoreClientOptions> options)
        {
            _httpClient = httpClient;
            _logger = logger;
            // Used only for requests whose ApplicationKey is still null when they are sent; a key
            // already set on the request wins.
            _applicationKey = options.Value.ApiKey;
            _isHashCheckEnforced = options.Value.IsHashCheckEnforced;
        }

        /// <summary>
        /// Gets the fixture.
        /// </summary>
        /// <param name="request">The fixture request.</param>
        /// <returns>Response object.</returns>
        public async Task<GetFixtureResponse> GetFixture(GetFixtureRequest request)
        {
            // Throws before any network call when the request is null or has a blank FixtureId.
            ValidateRequest(request);

            var response = await this.PostAsync<GetFixtureResponse>(request, nameof(this.GetFixture),
                FilterNotFound<GetFixtureResponse>);

            // A 404 is mapped to null by FilterNotFound, so callers must treat null as "fixture
            // does not exist" rather than an error.
            if (response == null)
            {
                this._logger.LogInformation("GetFixture returned NotFound with {FixtureId}", request.FixtureId);
            }

            return response;
        }

        /// <summary>
        /// Creates a new fixture.
        /// </summary>
        /// <param name="request">The fixture creation request.</param>
        public async Task CreateFixture(CreateFixtureRequest request)
        {
            ValidateLockedRequest(request);

            await PostAsync(request, nameof(this.CreateFixture));
        }

        /// <summary>
        /// Updates the existing fixture.
        /// </summary>
        /// <param name="request">The fixture update request.</param>
        public async Task UpdateFixture(UpdateFixtureRequest request)
        {
            ValidateLockedRequest(request);
            if (String.IsNullOrWhiteSpace(request.Metadata))
            {
                throw new ArgumentException("Metadata is not specified in request.");
            }

            await PostAsync(request, nameof(this.UpdateFixture));
        }

        /// <summary>
        /// Gets the events object.
        /// </summary>
        /// <param name="request">The fixture request.</param>
        /// <returns>Response object.</returns>
        public async Task<GetEventsResponse> GetEvents(FixtureRequest request)
        {
            ValidateRequest(request);

            var response = await this.PostAsync<GetEventsResponse>(request, nameof(this.GetEvents), FilterNotFound<GetEventsResponse>);

            // Unlike GetFixture, a missing fixture yields an empty event list instead of null.
            if (response == null)
            {
                response = new GetEventsResponse {Events = new List<DataContracts.Common.EventDto>()};
                this._logger.LogInformation("GetEvents returned NotFound with {FixtureId}", request.FixtureId);
            }

            return response;
        }

        /// <summary>
        /// Gets the events object.
        /// </summary>
        /// <param name="request">The fixture request.</param>
        /// <returns>Response object.</returns>
        public async Task<GetEventsResponse> GetEventsBatch(GetEventsBatchRequest request)
        {
            ValidateBatchRequest(request);
            // Events from every page are gathered here; a 404 on a later page returns whatever was
            // collected so far.
            var response = new GetEventsResponse {Events = new List<DataContracts.Common.EventDto>()};
            var isFinished = false;

            do
            {
                var events = await this.PostAsync<GetEventsResponse>(request, nameof(this.GetEventsBatch), FilterNotFound<GetEventsResponse>);

                if (events == null)
                {
                    this._logger.LogInformation("GetEventsBatch returned NotFound with {FixtureId}", request.FixtureId);
                    return response;
                }

                response.Events.AddRange(events.Events);
                // The caller's request object is mutated: after the call its Offset points past
                // the last page read. For example, with Limit 100, Offset 0 and 250 events, it
                // ends at 300.
                request.Offset += request.Limit;

                // A short page marks the end. When the total is an exact multiple of Limit, one
                // extra request returns an empty page before the loop stops.
                if (events.Events.Count < request.Limit)
                {
                    isFinished = true;
                }
            } 
            while (!isFinished);

            return response;
        }

        /// <summary>
        /// Gets the fixture.
        /// </summary>
        /// <param name="request">The fixture request.</param>
        /// <returns>Response object.</returns>
        public async Task<GetFixtureDataResponse> GetFixtureData(FixtureRequest request)
        {
            ValidateRequest(request);

            var response = await this.PostAsync<GetFixtureDataResponse>(request, nameof(this.GetFixtureData),
                FilterNotFound<GetFixtureDataResponse>);

            if (response == null)
            {
                this._logger.LogInformation("GetFixtureData returned NotFound with {FixtureId}", request.FixtureId);
            }

            return response;
        }

        /// <summary>
        /// Gets the fixture files associated with a fixture.
        /// </summary>
        /// <param name="request">The fixture request.</param>
        /// <returns>Response object.</returns>
        public async Task<GetFixtureFilesResponse> GetFixtureFiles(FixtureRequest request)
        {
            ValidateRequest(request);

            // No NotFound filter here, so a 404 is raised as NotFoundException rather than
            // returned as null.
            var response = await this.PostAsync<GetFixtureFilesResponse>(request, nameof(this.GetFixtureFiles));

            return response;
        }

        /// <summary>
        /// Saves a file for a fixture, including a new media file.
        /// If a file with the specified FileId exists, does nothing.
        /// Existing files are immutable in this API.
        /// Once a file is saved it is also locked in a similar way to Fixture Data and cannot be changed or deleted.
        /// </summary>
        /// <param name="request">The save fixture file request.</param>
        public async Task SaveFixtureFile(SaveFixtureFileRequest request)
        {
            ValidateRequest(request);
            if (request.File == null)
            {
                throw new ArgumentException("File is not provided in request.");
            }
            ValidateFileId(request.File.FileId);
            if (request.File.Payload == null)
            {
                throw new ArgumentException("File payload is not supplied in request.");
            }

            await PostAsync(request, nameof(this.SaveFixtureFile));
        }

        /// <summary>
        /// Deletes the fixture file.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <exception cref="T:System.ArgumentException">
        /// FixtureId is not specified in request.
        /// or
        /// File ID is not specified in request.
        /// </exception>
        public async Task DeleteFixtureFile(DeleteFixtureFileRequest request)
        {
            ValidateRequest(request);
            ValidateFileId(request.FileId);

            await PostAsync(request, nameof(this.DeleteFixtureFile));
        }

        /// <summary>
        /// Saves the fixture data.
        /// </summary>
        /// <param name="request">The save fixture data request.</param>
        public async Task SaveFixtureData(SaveFixtureDataRequest request)
        {
            ValidateLockedRequest(request);
            if (String.IsNullOrEmpty(request.Data))
            {
                throw new ArgumentException("Fixture Data not supplied in request.");
            }
            // The check is "greater or equal", so the longest string accepted is 199999
            // characters.
            if (request.Data.Length >= MaxDataLength)
            {
                throw new ArgumentException(
                    $"Fixture Data supplied in request exceeds maximum allowed length of {MaxDataLength}: {request.Data.Length}.");
            }

            await PostAsync(request, nameof(this.SaveFixtureData));
        }

        /// <summary>
        /// Appends the specified request.
        /// </summary>
        /// <param name="request">The append request.</param>
        /// <returns>Response object.</returns>
        public async Task<AppendEventsResponse> AppendEvents(AppendEventsRequest request)
        {
            ValidateLockedRequest(request);
            if (request.Events == null)
            {
                throw new ArgumentException("Events data not provided in request.");
            }
            if (request.Events.Count == 0)
            {
                throw new ArgumentException("No events supplied in request.");
            }
            // When hash checking is enforced, each batch is chained to the previous one through
            // LastEventHash, so every event needs its own DataHash.
            if (this._isHashCheckEnforced)
            {
                if (String.IsNullOrEmpty(request.LastEventHash))
                {
                    throw new ArgumentException("LastEventHash not specified in request.");
                }
                var eventWithoutHash = request.Events.FirstOrDefault(@event => String.IsNullOrEmpty(@event.DataHash));
                if (eventWithoutHash != null)
                {
                    throw new ArgumentException(
                        string.Format("{0} in Event #{1} is mussing.", nameof(eventWithoutHash.DataHash), eventWithoutHash.SequenceNo));
                }
            }

            // Nine events or fewer go in a single call; larger requests are split into batches of
            // nine.
            if (request.Events.Count <= 9)
            {
                return await this.PostAsync(request, "Append", this.FilterSequenceError);
            }

            // The copy is taken because request.Events is replaced on each iteration below.
            var events = new List<DataContracts.Common.EventDto>(request.Events);
            var response = new AppendEventsResponse();
            for (int i = 0; i < events.Count; i += 9)
            {
                if (this._isHashCheckEnforced)
                {
                    // The batch starting at i is chained to the hash of event i-1, which is the
                    // last event sent in the previous batch. For example, the batch at i=9 uses
                    // events[8].DataHash.
                    request.LastEventHash = i == 0 ? request.LastEventHash : events[i-1].DataHash;
                }
                // The caller's request ends up holding only the final batch that was sent, plus
                // that batch's LastEventHash.
                request.Events = events.Skip(i).Take(9).ToList();
                response = await this.PostAsync(request, "Append", this.FilterSequenceError);
                
                // On a sequence error the earlier batches have already been stored, and the
                // returned response describes only the failing batch.
                if (response.IsError())
                {
                    return response;
                }
            }

            // A successful multi-batch append returns only the last batch's response.
            return response;
        }

        /// <summary>
        /// Lock the fixture.
        /// </summary>
        /// <param name="request">The request.</param>
        public async Task Lock(LockRequest request)
        {
            ValidateLockedRequest(request);

            await PostAsync(request, nameof(this.Lock));
        }

        /// <summary>
        /// Unlocks the fixture.
        /// </summary>
        /// <param name="request">The request.</param>
        public async Task Unlock(LockedFixtureRequest request)
        {
            ValidateLockedRequest(request);

            await PostAsync(request, nameof(this.Unlock));
        }

        /// <summary>
        /// Management function to forcibly unlock a game.
        /// Can be used in situations such as the production system abandoning a game with a lock.
        /// </summary>
        /// <param name="request">The fixture request.</param>
        public async Task ForceUnlock(FixtureRequest request)
        {
            ValidateRequest(request);

            await PostAsync(request, nameof(this.ForceUnlock));
        }

        /// <summary>
        /// Finallizes the game.
        /// </summary>
        /// <param name="request">The finalize request.</param>
        public async Task FinalizeGame(FinalizeGameRequest request)
        {
            ValidateLockedRequest(request);
            // A zero or negative count is rejected locally, without calling the service.
            if (request.EventCount <= 0)
            {
                throw new ArgumentException("Zero or negative event count specified in request.");
            }

            await PostAsync(request, nameof(this.FinalizeGame));
        }

        /// <summary>
        /// Posts the specified request.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <param name="apiEndpoint">The API endpoint.</param>
        protected async Task PostAsync(DataStoreRequest request, string apiEndpoint)
        {
            // Used by calls that expect no response body; any non-success status becomes a typed
            // exception.
            var httpResponse = await this.PostAsyncInternal(request, apiEndpoint);

            if (!httpResponse.IsSuccessStatusCode)
            {
                var content = await httpResponse.Content.ReadAsStringAsync();
                var errorResponse = GetErrorResponse(httpResponse, content);

                throw GetClientError(httpResponse.StatusCode, errorResponse);
            }
        }

        /// <summary>
        /// Posts the specified request and deserializes the response.
        /// </summary>
        /// <typeparam name="TResponse">The type of the response that is expected from the API.</typeparam>
        /// <param name="request">The request.</param>
        /// <param name="apiEndpoint">The API endpoint.</param>
        /// <param name="errorFilter">The optional handler of API errors.</param>
        /// <returns>Response object.</returns>
        protected async Task<TResponse> PostAsync<TResponse>(DataStoreRequest request, string apiEndpoint, ErrorFilter<TResponse> errorFilter = null)
            where TResponse : class
        {
            var httpResponse = await this.PostAsyncInternal(request, apiEndpoint);
            // The body is read before the status check, so error filters and error parsing both
            // receive the raw content.
            var content = await httpResponse.Content.ReadAsStringAsync();

            if (httpResponse.IsSuccessStatusCode)
            {
                return this._serializer.DeserializeResponse<TResponse>(content);
            }

            var errorResponse = GetErrorResponse(httpResponse, content);

            if (errorFilter != null)
            {
                // A filter can turn an error into a normal return value; when resolved stays
                // false, the exception below is thrown instead.
                var filteredResponse = errorFilter(httpResponse.StatusCode, errorResponse, content, out var resolved);
                if (resolved)
                {
                    return filteredResponse;
                }
            }

            throw GetClientError(httpResponse.StatusCode, errorResponse);
        }

        #region Private Methods

        /// <summary>
        /// Only a 404 is absorbed, and it becomes null; every other status still throws.
        /// </summary>
        private static TResponse FilterNotFound<TResponse>(HttpStatusCode statusCode, ErrorResponse errorResponse, string content, out bool resolved)
            where TResponse : class
        {
            resolved = statusCode == HttpStatusCode.NotFound;
            return null;
        }

        private AppendEventsResponse FilterSequenceError(HttpStatusCode statusCode, ErrorResponse errorResponse, string content, out bool resolved)
        {
            // errorResponse is never null here, because GetErrorResponse always returns an
            // instance.
            if (errorResponse.ErrorCode == ErrorCode.SequencingError)
            {
                try
                {
                    var sequenceErrorResponse = this._serializer.DeserializeResponse<SequenceErrorResponse>(content);
                    var appendErrorResponse = sequenceErrorResponse.Response;
                    // If the sequencing error carries no details, resolved stays false and the
                    // generic exception is thrown.
                    if (appendErrorResponse == null)
                    {
                        this._logger.LogError(
                            "Deserialized {@SequenceErrorResponse} has no error details; content: {Content}", sequenceErrorResponse, content);
                    }
                    else
                    {
                        resolved = true;
                        return appendErrorResponse;
                    }
                }
                catch (Exception ex)
                {
                    // A malformed body is logged and swallowed here, so the normal error exception
                    // is still thrown afterwards.
                    this._logger.LogError(ex, "Error deserializing SequenceErrorResponse from API response content: {Content}", content);
                }
            }

            resolved = false;
            return null;
        }

        /// <summary>
        /// Posts the asynchronous.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <param name="apiEndpoint">The API endpoint.</param>
        /// <returns>Http response message.</returns>
        private async Task<HttpResponseMessage> PostAsyncInternal(DataStoreRequest request, string apiEndpoint)
        {
            // The configured key is applied only when the caller left it null; the request object
            // itself is modified.
            if (request.ApplicationKey == null)
            {
                request.ApplicationKey = this._applicationKey;
            }

            // Plain string concatenation: BaseAddress needs a trailing slash, otherwise the
            // endpoint name is joined onto the last path segment.
            var actionUrl = this._httpClient.BaseAddress + apiEndpoint;
            var json = this._serializer.SerializeRequest(request);
            // StringContent with no media type argument defaults to a text/plain content type.
            var httpContent = new StringContent(json);

            var httpResponse = await this._httpClient.PostAsync(actionUrl, httpContent);
            return httpResponse;
        }

        /// <summary>
        /// Gets the error from a result.
        /// </summary>
        /// <param name="statusCode">The status code.</param>
        /// <param name="errorResponse">The error response.</param>
        /// <returns>Exception object.</returns>
        private RemoteDataStoreClientException GetClientError(HttpStatusCode statusCode, ErrorResponse errorResponse)
        {
            // Forbidden, NotFound and InternalServerError map to dedicated exceptions; all other
            // statuses fall through to the base exception.
            switch (statusCode)
            {
                case HttpStatusCode.Forbidden:
                    return new ForbiddenException(errorResponse.Message);

                case HttpStatusCode.NotFound:
                    return new NotFoundException(errorResponse.Message);

                case HttpStatusCode.InternalServerError:
                    return new InternalServerException(errorResponse.Message);

                case HttpStatusCode.BadRequest:
                    // Only a BadRequest carrying a recognised error code gets a specific type.
                    switch (errorResponse.ErrorCode)
                    {
                        case ErrorCode.BaseError: // the store answers a failed validation with its base error code
                            return new ValidationException(errorResponse.Message);
                        case ErrorCode.ArchivingError:
                            return new ArchivingInProgressException(errorResponse.Message);
                        default:
                            // Undefined is the code of the synthetic fallback response, so no
                            // warning is logged for it.
                            if (errorResponse.ErrorCode != default(ErrorCode))
                            {
                                this._logger.LogWarning("Unexpected API error response code encountered: {ErrorCode}", errorResponse.ErrorCode);
                            }

                            break;
                    }

                    break;

                // These statuses fall through to the generic exception, just like an unlisted
                // status.
                case HttpStatusCode.Unauthorized:
                case HttpStatusCode.PaymentRequired:
                    break;
            }

            return new RemoteDataStoreClientException(errorResponse.Message);
        }

        /// <summary>
        /// Gets the error response object with information about API errors from the specified HTTP response; or a generic error response that describes the HTTP response status code.
        /// </summary>
        /// <param name="httpResponseMessage">The HTTP response message.</param>
        /// <param name="content">The content of the HTTP response.</param>
        /// <returns>The error response object with information about API errors from the specified HTTP response; or a generic error response that describes the HTTP response status code.</returns>
        private ErrorResponse GetErrorResponse(HttpResponseMessage httpResponseMessage, string content)
        {
            ErrorResponse errorResponse = null;

            // Error details are parsed only from JSON bodies; anything else gets the generic
            // status message.
            if (httpResponseMessage.Content.Headers.ContentType?.MediaType == "application/json")
            {
                try
                {
                    errorResponse = this._serializer.DeserializeResponse<ErrorResponse>(content);
                    // A JSON body that does not deserialize to a known error code is treated as
                    // having no error details.
                    if (errorResponse.ErrorCode == default(ErrorCode))
                    {
                        this._logger.LogDebug("HTTP response ({StatusCode}) content not recognized as valid ErrorResponse: {Content}", httpResponseMessage.StatusCode, content);
                        errorResponse = null;
                    }
                }
                catch (Exception ex)
                {
                    this._logger.LogDebug(ex, "Couldn't deserialize API error information from HTTP response ({StatusCode}) content: {Content}", httpResponseMessage.StatusCode, content);
                }
            }

            // The fallback keeps ErrorCode at its default value and carries the numeric status and
            // reason phrase, for example "API indicated error: 503 (Service Unavailable)".
            return errorResponse ?? new ErrorResponse
            {
                Message = $"API indicated error: {(int) httpResponseMessage.StatusCode} ({httpResponseMessage.ReasonPhrase})"
            };
        }

        /// <summary>
        /// Validates the batch request.
        /// </summary>
        /// <param name="request">The request.</param>
        private static void ValidateBatchRequest(GetEventsBatchRequest request)
        {
            ValidateRequest(request);

            if (request.Limit <= 0)
            {
                throw new ArgumentOutOfRangeException(nameof(request.Limit), request.Limit, "Limit is not correct.");
            }

            // Offset may be zero; only negative values are rejected.
            if (request.Offset <= -1)
            {
                throw new ArgumentOutOfRangeException(nameof(request.Offset), request.Offset, "Offset is not correct.");
            }
        }

        /// <summary>
        /// Validates the request.
        /// </summary>
        /// <param name="request">The request.</param>
        private static void ValidateRequest(FixtureRequest request)
        {
            if (request == null)
            {
                throw new ArgumentNullException(nameof(request));
            }
            if (String.IsNullOrWhiteSpace(request.FixtureId))
            {
                throw new ArgumentException("Fixture ID is not specified in request.");
            }
        }

        /// <summary>
        /// Validates the locked request.
        /// </summary>
        /// <param name="request">The request.</param>
        private static void ValidateLockedRequest(LockedFixtureRequest request)
        {
            ValidateRequest(request);
            if (String.IsNullOrWhiteSpace(request.LockKey))
            {
                throw new ArgumentException("Fixture Lock Key not specified in request.");
            }
        }

        /// <summary>
        /// Validates the file identifier.
        /// </summary>
        /// <param name="fileId">The file identifier.</param>
        /// <exception cref="ArgumentException">File ID is not specified in request.</exception>
        private static void ValidateFileId(string fileId)
        {
            if (String.IsNullOrWhiteSpace(fileId))
            {
                throw new ArgumentException("File ID is not specified in request.");
            }
        }

        /// <summary>
        /// Delegate that will be executed when API error is encountered to provide optional handling of the API error (instead of just throwing an exception).
        /// </summary>
        /// <typeparam name="TResponse">The type of the response that is expected from the API.</typeparam>
        /// <param name="statusCode">The HTTP status code (for example: HttpStatusCode.NotFound).</param>
        /// <param name="errorResponse">The error response associated with this error (the content returned from the API).</param>
        /// <param name="content">The content of the API error response.</param>
        /// <param name="resolved">Determines whether the error was processed.</param>
        /// <returns>
        /// The resolution of the error.
        /// </returns>
        protected delegate TResponse ErrorFilter<out TResponse>(HttpStatusCode statusCode, ErrorResponse errorResponse, string content, out bool resolved);

        #endregion
    }
}
