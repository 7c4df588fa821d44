/*
 * Wraps a remote data store's HTTP API for fixtures and their events, data, files and locks. Each
 * public method builds a command for one endpoint that needs an API key and authentication. It
 * then checks the request locally, throwing argument exceptions before anything is sent, and posts
 * it through one of two PostAsync overloads. Those overloads add an optional Correlation-ID
 * header, fill in the configured application key when the request has none, and turn a
 * WebapiResponseException into a typed client exception unless an error filter resolves it. Reads
 * use a filter that turns a 404 into a null result, and event appends use one that returns
 * sequence-gap details as a normal response.
 */
using System.Net;

using QuadeTra.LiveStats.RemoteDataStore.Client.Exceptions;
using QuadeTra.LiveStats.RemoteDataStore.Client.Extensions;
using QuadeTra.LiveStats.RemoteDataStore.Contracts.V1.Requests;
using QuadeTra.LiveStats.RemoteDataStore.Contracts.V1.Responses;
using QuadeTra.LiveStats.Webapi.Client;
using QuadeTra.LiveStats.Webapi.Client.Exceptions;

using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;

namespace QuadeTra.LiveStats.RemoteDataStore.Client.V1;

public class RemoteDataStoreClient : IRemoteDataStoreClient
{
    private readonly IWebapiClient _apiClient;
    private readonly ILogger<RemoteDataStoreClient> _logger;
    /// <summary>
    /// Used only to parse error bodies (ErrorResponse and SequenceErrorResponse); successful bodies
    /// are read by RichHttpClient.Post.
    /// </summary>
    private readonly ContractSerializer _serializer = new ();
    /// <summary>
    /// Default key from options, copied into a request by PostAsyncInternal only when the request's
    /// own ApplicationKey is null.
    /// </summary>
    private readonly string _applicationKey;
    /// <summary>
    /// When true, AppendEvents requires LastEventHash and a DataHash on every event, and carries
    /// the hash chain across chunks.
    /// </summary>
    private readonly bool _isHashCheckEnforced;
    /// <summary>
    /// The check in SaveFixtureData uses &gt;=, so the longest accepted Data string is 199999
    /// characters.
    /// </summary>
    private const int MaxDataLength = 200000;

    public RemoteDataStoreClient(IWebapiClient apiClient, ILogger<RemoteDataStoreClient> logger, IOptions<RemoteDataStoreClientOptions> options)
    {
        _apiClient = apiClient;
        _logger = logger;
        _applicationKey = options.Value.ApplicationKey;
        _isHashCheckEnforced = options.Value.IsHashCheckEnforced;
    }

    public async Task<GetFixtureResponse?> GetFixture(GetFixtureRequest request, string? correlationId = null)
    {
        var command = _apiClient.CommandBuilder.WithApiKeyRequired(true).WithAuthenticationRequired(true).Build("api/v1/rds/fixture/get");

        ValidateRequest(request);

        _logger.LogDebug("Request {command}", command);

        // FilterNotFound makes a 404 resolve to null, so a missing fixture returns null instead of
        // raising NotFoundException; other error statuses still throw.
        var getFixtureResponse = await PostAsync(request, command, correlationId, FilterNotFound<GetFixtureResponse>);

        if (getFixtureResponse == null)
        {
            _logger.LogInformation("Response {httpCode} for fixture {fixtureId}", HttpStatusCode.NotFound, request.FixtureId);
        }

        return getFixtureResponse;
    }

    public Task CreateFixture(CreateFixtureRequest request, string? correlationId = null)
    {
        var command = _apiClient.CommandBuilder.WithApiKeyRequired(true).WithAuthenticationRequired(true).Build("api/v1/rds/fixture/create");

        // Creating a fixture requires both a fixture ID and a lock key.
        ValidateLockedRequest(request);

        return PostAsync(request, command, correlationId);
    }

    public Task UpdateFixture(UpdateFixtureRequest request, string? correlationId = null)
    {
        var command = _apiClient.CommandBuilder.WithApiKeyRequired(true).WithAuthenticationRequired(true).Build("api/v1/rds/fixture/update");

        ValidateLockedRequest(request);

        // Checked after ValidateLockedRequest, so a missing fixture ID or lock key is reported
        // before missing metadata.
        if (string.IsNullOrWhiteSpace(request.Metadata))
        {
            throw new ArgumentException("Metadata is not specified in request.");
        }

        return PostAsync(request, command, correlationId);
    }

    public Task DeleteFixture(FixtureRequest request, string? correlationId = null)
    {
        var command = _apiClient.CommandBuilder.WithApiKeyRequired(true).WithAuthenticationRequired(true).Build("api/v1/rds/fixture/delete");

        ValidateRequest(request);

        return PostAsync(request, command, correlationId);
    }

    public Task ArchiveFixture(FixtureRequest request, string? correlationId = null)
    {
        var command = _apiClient.CommandBuilder.WithApiKeyRequired(true).WithAuthenticationRequired(true).Build("api/v1/rds/fixture/archive");

        ValidateRequest(request);

        return PostAsync(request, command, correlationId);
    }

    public async Task<GetEventsResponse> GetEvents(FixtureRequest request, string? correlationId = null)
    {
        var apiEndpoint = _apiClient.CommandBuilder.WithApiKeyRequired(true).WithAuthenticationRequired(true).Build("api/v1/rds/events/get");

        ValidateRequest(request);

        var response = await PostAsync(request, apiEndpoint, correlationId, FilterNotFound<GetEventsResponse>);

        // A 404 gives an empty event list rather than null, so callers can iterate the result
        // without a null check.
        if (response == null)
        {
            response = new GetEventsResponse
            {
                Events = new List<Contracts.V1.Common.EventDto>()
            };
            _logger.LogInformation(apiEndpoint + " returned NotFound with {FixtureId}", request.FixtureId);
        }

        return response;
    }

    public async Task<GetEventsResponse> GetEventsBatch(GetEventsBatchRequest request, string? correlationId = null)
    {
        var apiEndpoint = _apiClient.CommandBuilder.WithApiKeyRequired(true).WithAuthenticationRequired(true).Build("api/v1/rds/events/getbatch");

        ValidateBatchRequest(request);

        // Pages are accumulated here; if a later page returns 404, the pages gathered so far are
        // returned.
        var response = new GetEventsResponse();
        response.Events = new List<Contracts.V1.Common.EventDto>();

        var isFinished = false;

        do
        {
            // The same request object is posted on each pass, with only its Offset moved forward
            // between pages.
            var intermediateResponse = await PostAsync(request, apiEndpoint, correlationId, FilterNotFound<GetEventsResponse>);

            if (intermediateResponse == null)
            {
                _logger.LogInformation(apiEndpoint + " returned NotFound with {FixtureId}", request.FixtureId);
                // A 404 on the first page yields an empty list; on a later page it ends paging
                // early with what has been collected.
                return response;
            }

            response.Events.AddRange(intermediateResponse.Events);
            // Offset is advanced on the caller's object. For example, with Offset 0 and Limit 100,
            // pages are read at 0, 100 and 200; a third page of 37 events stops the loop with 237
            // events, and Offset is left at 300.
            request.Offset += request.Limit;

            // A page shorter than Limit ends the loop. When the total is an exact multiple of
            // Limit, one more request is made, and its empty page (or 404) ends it.
            if (intermediateResponse.Events.Count < request.Limit)
            {
                isFinished = true;
            }
        }
        while (!isFinished);

        return response;
    }

    public async Task<GetFixtureDataResponse> GetFixtureData(FixtureRequest request, string? correlationId = null)
    {
        var apiEndpoint = _apiClient.CommandBuilder.WithApiKeyRequired(true).WithAuthenticationRequired(true).Build("api/v1/rds/fixturedata/get");

        ValidateRequest(request);

        var response = await PostAsync(request, apiEndpoint, correlationId, FilterNotFound<GetFixtureDataResponse>);

        // On a 404, FilterNotFound yields null, which is logged and returned as it is.
        if (response == null)
        {
            _logger.LogInformation(apiEndpoint + " returned NotFound with {FixtureId}", request.FixtureId);
        }

        return response;
    }

    public async Task<GetFixtureFilesResponse> GetFixtureFiles(FixtureRequest request, string? correlationId = null)
    {
        var getFileDataCommand = _apiClient.CommandBuilder.WithApiKeyRequired(true).WithAuthenticationRequired(true).Build("api/v1/rds/fixturefiles/get");

        ValidateRequest(request);

        // No error filter is passed, so every error status, 404 included, becomes a typed
        // exception through GetClientError.
        var response = await PostAsync<GetFixtureFilesResponse>(request, getFileDataCommand, correlationId);

        return response;
    }

    public Task SaveFixtureFile(SaveFixtureFileRequest request, string? correlationId = null)
    {
        var command = _apiClient.CommandBuilder.WithApiKeyRequired(true).WithAuthenticationRequired(true).Build("api/v1/rds/fixturefiles/save");

        ValidateRequest(request);

        if (request.File == null)
        {
            throw new ArgumentException("File is not provided in request.");
        }

        ValidateFileId(request.File.FileId);

        // Only null is rejected here; an empty payload is still sent.
        if (request.File.Payload == null)
        {
            throw new ArgumentException("File payload is not supplied in request.");
        }

        return PostAsync(request, command, correlationId);
    }

    public Task DeleteFixtureFile(DeleteFixtureFileRequest request, string? correlationId = null)
    {
        var command = _apiClient.CommandBuilder.WithApiKeyRequired(true).WithAuthenticationRequired(true).Build("api/v1/rds/fixturefiles/delete");

        ValidateRequest(request);

        ValidateFileId(request.FileId);

        return PostAsync(request, command, correlationId);
    }

    public Task SaveFixtureData(SaveFixtureDataRequest request, string? correlationId = null)
    {
        var command = _apiClient.CommandBuilder.WithApiKeyRequired(true).WithAuthenticationRequired(true).Build("api/v1/rds/fixturedata/save");

        ValidateLockedRequest(request);

        // IsNullOrEmpty lets whitespace-only data through, unlike the IsNullOrWhiteSpace check on
        // Metadata in UpdateFixture.
        if (string.IsNullOrEmpty(request.Data))
        {
            throw new ArgumentException("Fixture Data not supplied in request.");
        }

        if ((request.Data?.Length ?? 0) >= MaxDataLength)
        {
            throw new ArgumentException($"Fixture Data supplied in request exceeds maximum allowed length of {MaxDataLength}: {request.Data?.Length}.");
        }

        return PostAsync(request, command, correlationId);
    }

    public async Task<AppendEventsResponse> AppendEvents(AppendEventsRequest request, string? correlationId = null)
    {
        var apiEndpoint = _apiClient.CommandBuilder.WithApiKeyRequired(true).WithAuthenticationRequired(true).Build("api/v1/rds/events/append");

        ValidateLockedRequest(request);

        if (request.Events == null)
        {
            throw new ArgumentException("Events data not provided in request.");
        }

        if (request.Events.Count == 0)
        {
            throw new ArgumentException("No events supplied in request.");
        }

        // The hash checks run only when enforcement is configured; otherwise events without hashes
        // are sent as they are.
        if (_isHashCheckEnforced)
        {
            if (string.IsNullOrEmpty(request.LastEventHash))
            {
                throw new ArgumentException("LastEventHash not specified in request.");
            }

            // Finds the first event lacking a DataHash, and its SequenceNo is named in the
            // exception.
            var eventWithoutHash = request.Events.FirstOrDefault(@event => string.IsNullOrEmpty(@event.DataHash));

            if (eventWithoutHash != null)
            {
                throw new ArgumentException($"{nameof(eventWithoutHash.DataHash)} in Event #{eventWithoutHash.SequenceNo} is mussing.");
            }
        }

        AppendEventsResponse response;

        // Nine or fewer events go in a single post; FilterSequenceError turns a sequencing error
        // into an ordinary AppendEventsResponse instead of an exception.
        if (request.Events.Count <= 9)
        {
            return await PostAsync(request, apiEndpoint, correlationId, FilterSequenceError);
        }

        // A copy is taken because request.Events is replaced with each chunk below, while the loop
        // must keep slicing the full original list.
        var events = new List<Contracts.V1.Common.EventDto>(request.Events);
        response = new AppendEventsResponse();

        // Chunks of nine are posted in order. For example, 20 events are sent as slices starting
        // at i = 0, 9 and 18, with sizes 9, 9 and 2.
        for (var i = 0; i < events.Count; i += 9)
        {
            if (_isHashCheckEnforced)
            {
                // The first chunk keeps the caller's LastEventHash. Each later chunk uses the
                // DataHash of the previous chunk's final event; at i = 9 that is events[8].
                request.LastEventHash = i == 0 ? request.LastEventHash : events[i - 1].DataHash;
            }

            // The caller's request is changed in place, so after the call its Events holds the
            // last chunk sent.
            request.Events = events.Skip(i).Take(9).ToList();

            response = await PostAsync(request, apiEndpoint, correlationId, FilterSequenceError);

            // When IsError holds for a chunk's response, the remaining chunks are not sent and
            // that response is returned; earlier chunks have already been posted.
            if (response.IsError())
            {
                return response;
            }
        }

        // The response of the final chunk is returned; responses of earlier chunks are discarded.
        return response;
    }

    public Task Lock(LockRequest request, string? correlationId = null)
    {
        var apiEndpoint = _apiClient.CommandBuilder.WithApiKeyRequired(true).WithAuthenticationRequired(true).Build("api/v1/rds/lock");

        // Lock goes through the same lock-key validation as the other locked operations, so the
        // caller must supply a key to lock with.
        ValidateLockedRequest(request);

        return PostAsync(request, apiEndpoint, correlationId);
    }

    public Task Unlock(LockedFixtureRequest request, string? correlationId = null)
    {
        var apiEndpoint = _apiClient.CommandBuilder.WithApiKeyRequired(true).WithAuthenticationRequired(true).Build("api/v1/rds/unlock");

        ValidateLockedRequest(request);

        return PostAsync(request, apiEndpoint, correlationId);
    }

    public Task ForceUnlock(FixtureRequest request, string? correlationId = null)
    {
        var apiEndpoint = _apiClient.CommandBuilder.WithApiKeyRequired(true).WithAuthenticationRequired(true).Build("api/v1/rds/forceunlock");

        // Unlike Unlock, ForceUnlock needs only a fixture ID and no lock key.
        ValidateRequest(request);

        return PostAsync(request, apiEndpoint, correlationId);
    }

    public Task FinalizeGame(FinalizeGameRequest request, string? correlationId = null)
    {
        var apiEndpoint = _apiClient.CommandBuilder.WithApiKeyRequired(true).WithAuthenticationRequired(true).Build("api/v1/rds/finalize");

        ValidateLockedRequest(request);

        // The event count must be at least 1.
        if (request.EventCount <= 0)
        {
            throw new ArgumentException("Zero or negative event count specified in request.");
        }

        return PostAsync(request, apiEndpoint, correlationId);
    }

    /// <summary>
    /// This overload is for calls whose response body is not read. Every WebapiResponseException
    /// becomes a typed exception; other exceptions pass through unchanged.
    /// </summary>
    protected async Task PostAsync(DataStoreRequest request, Command apiEndpoint, string? correlationId)
    {
        var headers = new Dictionary<string, string>();

        // The header is left out only when the ID is null; an empty string is still sent.
        if (correlationId != null)
        {
            headers.Add("Correlation-ID", correlationId);
        }

        try
        {
            await PostAsyncInternal(request, apiEndpoint, headers);
        }
        catch (WebapiResponseException exception)
        {
            var errorResponse = GetErrorResponse(exception.StatusCode, exception.Content);
            throw GetClientError(exception.StatusCode, errorResponse);
        }
    }

    /// <summary>
    /// Returns the deserialized body on success. On an HTTP error, the optional filter may supply a
    /// result in place of throwing.
    /// </summary>
    protected async Task<TResponse?> PostAsync<TResponse>(DataStoreRequest request, Command apiEndpoint, string? correlationId, ErrorFilter<TResponse>? errorFilter = null)
        where TResponse : class
    {
        var headers = new Dictionary<string, string>();

        if (correlationId != null)
        {
            headers.Add("Correlation-ID", correlationId);
        }

        try
        {
            return await PostAsyncInternal<TResponse>(request, apiEndpoint, headers);
        }
        catch (WebapiResponseException exception)
        {
            var errorResponse = GetErrorResponse(exception.StatusCode, exception.Content);

            if (errorFilter != null)
            {
                // The filter gets the status, the parsed error and the raw body, so it can re-read
                // the body as a different contract.
                var resolvedResponse = errorFilter(exception.StatusCode, errorResponse, exception.Content!, out var resolved);

                // An unresolved error is mapped exactly as if no filter had been given.
                if (!resolved)
                {
                    throw GetClientError(exception.StatusCode, errorResponse);
                }

                return resolvedResponse;
            }

            throw GetClientError(exception.StatusCode, errorResponse);
        }
    }

    /// <summary>
    /// The filter sets resolved to true when its return value should be handed back as the call's
    /// result; when resolved is false, the return value is ignored and an exception is thrown.
    /// </summary>
    protected delegate TResponse ErrorFilter<out TResponse>(HttpStatusCode statusCode, ErrorResponse errorResponse, string? content, out bool resolved);

    private static TResponse? FilterNotFound<TResponse>(HttpStatusCode statusCode, ErrorResponse errorResponse, string? content, out bool resolved)
        where TResponse : class
    {
        // Only a 404 is resolved, and the null returned becomes PostAsync's result.
        resolved = statusCode == HttpStatusCode.NotFound;

        return null;
    }

    /// <summary>
    /// Resolves only the SequencingError code (an import with a gap in the sequence). In that case
    /// the body is re-read as a SequenceErrorResponse and its inner response is returned as a
    /// normal AppendEventsResponse.
    /// If the details are missing or can't be parsed, the error is left unresolved, so the caller
    /// gets an exception.
    /// </summary>
    private AppendEventsResponse? FilterSequenceError(HttpStatusCode statusCode, ErrorResponse errorResponse, string? content, out bool resolved)
    {
        // Any other error code falls through to the unresolved result below.
        if (errorResponse.ErrorCode == ErrorCode.SequencingError)
        {
            try
            {
                var sequenceErrorResponse = _serializer.DeserializeResponse<SequenceErrorResponse>(content!);
                var sequenceResponse = sequenceErrorResponse?.Response;

                if (sequenceResponse == null)
                {
                    _logger.LogError("Deserialized {@SequenceErrorResponse} has no error details; content: {Content}", sequenceErrorResponse, content);
                }
                else
                {
                    resolved = true;

                    return sequenceResponse;
                }
            }
            catch (Exception exception)
            {
                _logger.LogError(exception, "Error deserializing SequenceErrorResponse from API response content: {Content}", content);
            }
        }

        resolved = false;

        return null;
    }

    private async Task PostAsyncInternal(DataStoreRequest request, Command apiEndpoint, IReadOnlyDictionary<string, string> headers)
    {
        // ??= keeps a key the caller has set. The request is updated in place, so the key stays
        // set on it after the call.
        request.ApplicationKey ??= _applicationKey;

        await _apiClient.RichHttpClient.Post(apiEndpoint, request, headers);
    }

    private async Task<TResponse?> PostAsyncInternal<TResponse>(DataStoreRequest request, Command apiEndpoint, IReadOnlyDictionary<string, string>? headers)
        where TResponse : class
    {
        request.ApplicationKey ??= _applicationKey;

        return await _apiClient.RichHttpClient.Post<TResponse?>(apiEndpoint, request, headers);
    }

    /// <summary>
    /// Maps status and error code to an exception type. For example, a 400 with ArchivingError
    /// gives ArchivingInProgressException, and a 409 gives the base RemoteDataStoreClientException.
    /// </summary>
    private RemoteDataStoreClientException GetClientError(HttpStatusCode statusCode, ErrorResponse errorResponse)
    {
        switch (statusCode)
        {
            case HttpStatusCode.Forbidden:
                return new ForbiddenException(errorResponse.Message!);
            case HttpStatusCode.NotFound:
                return new NotFoundException(errorResponse.Message!);
            case HttpStatusCode.InternalServerError:
                return new InternalServerException(errorResponse.Message!);
            case HttpStatusCode.BadRequest:
                switch (errorResponse.ErrorCode)
                {
                    case ErrorCode.BaseError: // the store answers a failed model validation with its base error code
                        return new ValidationException(errorResponse.Message!);
                    case ErrorCode.ArchivingError:
                        return new ArchivingInProgressException(errorResponse.Message!);
                    default:
                        // The fallback built by GetErrorResponse carries the default code, so the
                        // warning fires only for parsed bodies with a code this switch doesn't
                        // handle.
                        if (errorResponse.ErrorCode != default(ErrorCode))
                        {
                            _logger.LogWarning("Unexpected API error response code encountered: {ErrorCode}", errorResponse.ErrorCode);
                        }

                        break;
                }

                break;
        }

        // Reached for status codes not listed above and for 400 responses with unhandled codes;
        // the message comes from the parsed body or from the generic fallback.
        return new RemoteDataStoreClientException(errorResponse.Message!);
    }

    /// <summary>
    /// Always returns an ErrorResponse. A body that can't be deserialized, or one with
    /// default(ErrorCode), is replaced by a generic message carrying the numeric status, for
    /// example "API error: 502.".
    /// </summary>
    private ErrorResponse GetErrorResponse(HttpStatusCode statusCode, string? content)
    {
        ErrorResponse? errorResponse = null;

        try
        {
            errorResponse = _serializer.DeserializeResponse<ErrorResponse>(content!);

            // A body that parses but has no error code, such as an unrelated JSON object, is
            // treated as not being an error response.
            if (errorResponse != null && errorResponse.ErrorCode == default(ErrorCode))
            {
                _logger.LogDebug("HTTP response ({StatusCode}) content not recognized as valid ErrorResponse: {Content}", statusCode, content);

                errorResponse = null;
            }
        }
        catch (Exception exception)
        {
            _logger.LogDebug(exception, "Couldn't deserialize API error information from HTTP response ({StatusCode}) content: {Content}", statusCode, content);
        }

        return errorResponse ?? new ErrorResponse
        {
            Message = $"API error: {(int)statusCode}."
        };
    }

    /// <summary>
    /// Limit must be at least 1 and Offset at least 0; a Limit of 0 would otherwise leave
    /// GetEventsBatch requesting the same offset forever.
    /// </summary>
    private static void ValidateBatchRequest(GetEventsBatchRequest request)
    {
        ValidateRequest(request);

        if (request.Limit <= 0)
        {
            throw new ArgumentOutOfRangeException("Limit", request.Limit, "Limit is not correct.");
        }

        if (request.Offset <= -1)
        {
            throw new ArgumentOutOfRangeException("Offset", request.Offset, "Offset is not correct.");
        }
    }

    private static void ValidateRequest(FixtureRequest request)
    {
        // A null request throws ArgumentNullException before FixtureId is read.
        ArgumentNullException.ThrowIfNull(request);

        if (string.IsNullOrWhiteSpace(request.FixtureId))
        {
            throw new ArgumentException("Fixture ID is not specified in request.");
        }
    }

    private static void ValidateLockedRequest(LockedFixtureRequest request)
    {
        // The fixture ID is checked first, so a request missing both values reports the fixture
        // ID.
        ValidateRequest(request);

        if (string.IsNullOrWhiteSpace(request.LockKey))
        {
            throw new ArgumentException("Fixture Lock Key not specified in request.");
        }
    }

    /// <summary>
    /// Shared by SaveFixtureFile and DeleteFixtureFile; null, empty or whitespace-only IDs are
    /// rejected.
    /// </summary>
    private static void ValidateFileId(string fileId)
    {
        if (string.IsNullOrWhiteSpace(fileId))
        {
            throw new ArgumentException("File ID is not specified in request.");
        }
    }
}
