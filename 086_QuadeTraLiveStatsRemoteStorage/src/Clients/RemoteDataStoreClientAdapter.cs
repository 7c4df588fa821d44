/*
 * Presents a legacy remote data store client through the V1 IRemoteDataStoreClient interface. Each
 * public method copies the fields of a V1 request into the matching legacy request. It then calls
 * the wrapped client through one of two static wrappers that turn legacy client exceptions into
 * their V1 counterparts. Any legacy response is mapped back with the static DTO converters, and a
 * null legacy response becomes a null V1 response. The injected legacy client is the only state,
 * and archiving or deleting a fixture returns a faulted task without reaching it.
 */
#pragma warning disable CS0618 // Type or member is obsolete - uses old data store client which is intentionally adapted

using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using QuadeTra.LiveStats.RemoteDataStore.Client.Exceptions;
using IRemoteDataStoreClientLegacy = QuadeTra.LiveStats.RemoteDataStore.Client.Legacy.IRemoteDataStoreClient;
using Legacy = QuadeTra.LiveStats.RemoteDataStore.Client.Legacy;
using QuadeTra.LiveStats.RemoteDataStore.Client.V1;
using QuadeTra.LiveStats.RemoteDataStore.Contracts.V1.Common;
using QuadeTra.LiveStats.RemoteDataStore.Contracts.V1.Requests;
using QuadeTra.LiveStats.RemoteDataStore.Contracts.V1.Responses;
namespace QuadeTra.LiveStats.RemoteStorage.Clients
{
    // Inside the namespace, so it wins over the namespace QuadeTra.LiveStats.DataContracts.
    using DataContracts = QuadeTra.LiveStats.RemoteDataStore.DataContracts;

    /// <summary>
    /// Adapter that wraps the old RemoteDataStoreClient and exposes it with the new client interface.
    /// This allows using the legacy client while maintaining API compatibility with the new client.
    /// </summary>
    public sealed class RemoteDataStoreClientAdapter : IRemoteDataStoreClient
    {
        /// <summary>
        /// Set once in the constructor and never replaced; every forwarding method calls it, and
        /// the adapter keeps no other state between calls.
        /// </summary>
        private readonly IRemoteDataStoreClientLegacy _legacyClient;

        /// <summary>
        /// Initializes a new instance of the <see cref="RemoteDataStoreClientAdapter"/> class.
        /// </summary>
        /// <param name="legacyClient">The legacy data store client to adapt.</param>
        public RemoteDataStoreClientAdapter(IRemoteDataStoreClientLegacy legacyClient)
        {
            _legacyClient = legacyClient;
        }

        /// <inheritdoc />
        public async Task<AppendEventsResponse?> AppendEvents(AppendEventsRequest request, string? correlationId = null)
        {
            // Built outside the wrapper, but because the method is async, a failure here still
            // reaches the caller as a faulted task. Such a failure is not converted, since it is
            // not a legacy client exception. A null V1 event list becomes an empty legacy list,
            // while null entries stay null through ConvertToLegacyEventDto. For example, [e1,
            // null] becomes [legacy e1, null].
            var legacyRequest = new DataContracts.Requests.AppendEventsRequest
            {
                ApplicationKey = request.ApplicationKey,
                FixtureId = request.FixtureId,
                LockKey = request.LockKey,
                LastEventHash = request.LastEventHash,
                Events = request.Events?.ConvertAll(ConvertToLegacyEventDto) ?? new List<DataContracts.Common.EventDto>()
            };
            // Awaiting the generic wrapper means a legacy RemoteDataStoreClientException arrives
            // here already converted to its V1 counterpart, while any other exception propagates
            // unchanged.
            var result = await CatchAndRethrowLegacyExceptionsConverted(() => _legacyClient.AppendEvents(legacyRequest));
            
            // Only the three sequence fields are copied. A null legacy response yields null rather
            // than an empty response, so callers must check for null.
            return result == null ? null : new AppendEventsResponse
            {
                LastValidSequenceNo = result.LastValidSequenceNo,
                GapInSequence = result.GapInSequence,
                WrongStartSequence = result.WrongStartSequence
            };
        }

        /// <inheritdoc />
        public Task CreateFixture(CreateFixtureRequest request, string? correlationId = null)
        {
            // The request is built inside the lambda, so a failure while copying fields, such as a
            // null request, is raised within the wrapper's async method. It reaches the caller as
            // a faulted task rather than a synchronous throw. Every task-only method below follows
            // the same pattern.
            return CatchAndRethrowLegacyExceptionsConverted(() =>
            {
                var legacyRequest = new DataContracts.Requests.CreateFixtureRequest
                {
                    ApplicationKey = request.ApplicationKey,
                    FixtureId = request.FixtureId,
                    LockKey = request.LockKey,
                    Metadata = request.Metadata
                };
                return _legacyClient.CreateFixture(legacyRequest);
            });
        }

        /// <inheritdoc />
        public Task DeleteFixtureFile(DeleteFixtureFileRequest request, string? correlationId = null)
        {
            return CatchAndRethrowLegacyExceptionsConverted(() =>
            {
                var legacyRequest = new DataContracts.Requests.DeleteFixtureFileRequest
                {
                    ApplicationKey = request.ApplicationKey,
                    FixtureId = request.FixtureId,
                    FileId = request.FileId
                };
                return _legacyClient.DeleteFixtureFile(legacyRequest);
            });
        }

        /// <inheritdoc />
        public Task FinalizeGame(FinalizeGameRequest request, string? correlationId = null)
        {
            return CatchAndRethrowLegacyExceptionsConverted(() =>
            {
                var legacyRequest = new DataContracts.Requests.FinalizeGameRequest
                {
                    ApplicationKey = request.ApplicationKey,
                    FixtureId = request.FixtureId,
                    LockKey = request.LockKey,
                    EventCount = request.EventCount
                };
                return _legacyClient.FinalizeGame(legacyRequest);
            });
        }

        /// <inheritdoc />
        public Task ForceUnlock(FixtureRequest request, string? correlationId = null)
        {
            return CatchAndRethrowLegacyExceptionsConverted(() =>
            {
                var legacyRequest = new DataContracts.Requests.FixtureRequest
                {
                    ApplicationKey = request.ApplicationKey,
                    FixtureId = request.FixtureId
                };
                return _legacyClient.ForceUnlock(legacyRequest);
            });
        }

        /// <inheritdoc />
        public async Task<GetEventsResponse?> GetEvents(FixtureRequest request, string? correlationId = null)
        {
            var legacyRequest = new DataContracts.Requests.FixtureRequest
            {
                ApplicationKey = request.ApplicationKey,
                FixtureId = request.FixtureId
            };
            var result = await CatchAndRethrowLegacyExceptionsConverted(() => _legacyClient.GetEvents(legacyRequest));
            
            // A null legacy Events list becomes an empty list, so a non-null response never
            // carries null Events. Null elements map to null through ConvertFromLegacyEventDto.
            return result == null ? null : new GetEventsResponse
            {
                Events = result.Events?.ConvertAll(ConvertFromLegacyEventDto) ?? new List<EventDto>()
            };
        }

        /// <inheritdoc />
        public async Task<GetEventsResponse?> GetEventsBatch(GetEventsBatchRequest request, string? correlationId = null)
        {
            // Limit and Offset are copied as they are, with no range checks in this adapter;
            // paging is left to the legacy client.
            var legacyRequest = new DataContracts.Requests.GetEventsBatchRequest
            {
                ApplicationKey = request.ApplicationKey,
                FixtureId = request.FixtureId,
                Limit = request.Limit,
                Offset = request.Offset
            };
            var result = await CatchAndRethrowLegacyExceptionsConverted(() => _legacyClient.GetEventsBatch(legacyRequest));
            
            return result == null ? null : new GetEventsResponse
            {
                Events = result.Events?.ConvertAll(ConvertFromLegacyEventDto) ?? new List<EventDto>()
            };
        }

        /// <inheritdoc />
        public async Task<GetFixtureResponse?> GetFixture(GetFixtureRequest request, string? correlationId = null)
        {
            var legacyRequest = new DataContracts.Requests.GetFixtureRequest
            {
                ApplicationKey = request.ApplicationKey,
                FixtureId = request.FixtureId,
                LockKey = request.LockKey
            };
            var result = await CatchAndRethrowLegacyExceptionsConverted(() => _legacyClient.GetFixture(legacyRequest));
            
            // Fixture can be null here, because ConvertFromLegacyFixtureDto returns null when the
            // legacy response carries no fixture.
            return result == null ? null : new GetFixtureResponse
            {
                Fixture = ConvertFromLegacyFixtureDto(result.Fixture),
                IsArchived = false // Legacy response doesn't have IsArchived
            };
        }

        /// <inheritdoc />
        public async Task<GetFixtureDataResponse?> GetFixtureData(FixtureRequest request, string? correlationId = null)
        {
            var legacyRequest = new DataContracts.Requests.FixtureRequest
            {
                ApplicationKey = request.ApplicationKey,
                FixtureId = request.FixtureId
            };
            var result = await CatchAndRethrowLegacyExceptionsConverted(() => _legacyClient.GetFixtureData(legacyRequest));
            
            return result == null ? null : new GetFixtureDataResponse
            {
                Data = result.Data
            };
        }

        /// <inheritdoc />
        public async Task<GetFixtureFilesResponse?> GetFixtureFiles(FixtureRequest request, string? correlationId = null)
        {
            var legacyRequest = new DataContracts.Requests.FixtureRequest
            {
                ApplicationKey = request.ApplicationKey,
                FixtureId = request.FixtureId
            };
            var result = await CatchAndRethrowLegacyExceptionsConverted(() => _legacyClient.GetFixtureFiles(legacyRequest));
            
            // Same null handling as the event lists: a null Files list becomes empty, and null
            // entries stay null through ConvertFromLegacyFileDto.
            return result == null ? null : new GetFixtureFilesResponse
            {
                Files = result.Files?.ConvertAll(ConvertFromLegacyFileDto) ?? new List<FileDto>()
            };
        }

        /// <inheritdoc />
        public Task Lock(LockRequest request, string? correlationId = null)
        {
            return CatchAndRethrowLegacyExceptionsConverted(() =>
            {
                var legacyRequest = new DataContracts.Requests.LockRequest
                {
                    ApplicationKey = request.ApplicationKey,
                    FixtureId = request.FixtureId,
                    LockKey = request.LockKey,
                    Force = request.Force
                };
                return _legacyClient.Lock(legacyRequest);
            });
        }

        /// <inheritdoc />
        public Task SaveFixtureData(SaveFixtureDataRequest request, string? correlationId = null)
        {
            return CatchAndRethrowLegacyExceptionsConverted(() =>
            {
                var legacyRequest = new DataContracts.Requests.SaveFixtureDataRequest
                {
                    ApplicationKey = request.ApplicationKey,
                    FixtureId = request.FixtureId,
                    LockKey = request.LockKey,
                    Data = request.Data
                };
                return _legacyClient.SaveFixtureData(legacyRequest);
            });
        }

        /// <inheritdoc />
        public Task SaveFixtureFile(SaveFixtureFileRequest request, string? correlationId = null)
        {
            return CatchAndRethrowLegacyExceptionsConverted(() =>
            {
                // The null-forgiving operator only silences the compiler. A null File reaches
                // ConvertToLegacyFileDto, which returns null, so the legacy request is sent with a
                // null File.
                var legacyRequest = new DataContracts.Requests.SaveFixtureFileRequest
                {
                    ApplicationKey = request.ApplicationKey,
                    FixtureId = request.FixtureId,
                    File = ConvertToLegacyFileDto(request.File!)
                };
                return _legacyClient.SaveFixtureFile(legacyRequest);
            });
        }

        /// <inheritdoc />
        public Task Unlock(LockedFixtureRequest request, string? correlationId = null)
        {
            return CatchAndRethrowLegacyExceptionsConverted(() =>
            {
                var legacyRequest = new DataContracts.Requests.LockedFixtureRequest
                {
                    ApplicationKey = request.ApplicationKey,
                    FixtureId = request.FixtureId,
                    LockKey = request.LockKey
                };
                return _legacyClient.Unlock(legacyRequest);
            });
        }

        /// <inheritdoc />
        public Task UpdateFixture(UpdateFixtureRequest request, string? correlationId = null)
        {
            return CatchAndRethrowLegacyExceptionsConverted(() =>
            {
                var legacyRequest = new DataContracts.Requests.UpdateFixtureRequest
                {
                    ApplicationKey = request.ApplicationKey,
                    FixtureId = request.FixtureId,
                    LockKey = request.LockKey,
                    Metadata = request.Metadata
                };
                return _legacyClient.UpdateFixture(legacyRequest);
            });
        }

        /// <inheritdoc />
        public Task ArchiveFixture(FixtureRequest request, string? correlationId = null)
        {
            // Archive is not supported by the legacy client
            return Task.FromException(new NotSupportedException("Fixture archiving is not supported by the underlying remote data client."));
        }

        /// <inheritdoc />
        public Task DeleteFixture(FixtureRequest request, string? correlationId = null)
        {
            // DeleteFixture is not supported by the legacy client
            return Task.FromException(new NotSupportedException("Fixture deletion is not supported by the underlying remote data client."));
        }

        #region Helper methods for exception conversion

        /// <summary>
        /// Wrapper for calls that return a value. The invocation is awaited inside the try, so both
        /// a synchronous throw from the lambda and a faulted task are caught. Only the legacy
        /// RemoteDataStoreClientException type and its subclasses are converted; any other
        /// exception passes through unchanged. A null result is returned as it is.
        /// </summary>
        private static async Task<TResponse?> CatchAndRethrowLegacyExceptionsConverted<TResponse>(Func<Task<TResponse>> invocation)
        {
            try
            {
                return await invocation();
            }
            catch (Legacy.Exceptions.RemoteDataStoreClientException e)
            {
                // Throws a new exception, so its stack trace starts here. The legacy exception is
                // kept as the inner exception only in the two cases of
                // ConvertFromLegacyClientException that pass it on.
                throw ConvertFromLegacyClientException(e);
            }
        }

        /// <summary>
        /// Non-generic twin of the wrapper above, for calls with no result. The try/await
        /// arrangement and conversion rules are identical, so a change to one should be mirrored in
        /// the other.
        /// </summary>
        private static async Task CatchAndRethrowLegacyExceptionsConverted(Func<Task> invocation)
        {
            try
            {
                await invocation();
            }
            catch (Legacy.Exceptions.RemoteDataStoreClientException e)
            {
                throw ConvertFromLegacyClientException(e);
            }
        }

        private static RemoteDataStoreClientException ConvertFromLegacyClientException(Legacy.Exceptions.RemoteDataStoreClientException legacyException)
        {
            // Arms are tested top to bottom, so the specific legacy subclasses must stay above the
            // final base-type arm, which maps every other legacy client exception to the general
            // V1 type. The Forbidden, NotFound, InternalServer and Validation conversions receive
            // only the message. ArchivingInProgress and the base case also receive the legacy
            // exception. For example, a legacy NotFoundException with message "x" becomes a V1
            // NotFoundException constructed from "x" alone.
            return legacyException switch
            {
                Legacy.Exceptions.ForbiddenException e => new ForbiddenException(e.Message),
                Legacy.Exceptions.NotFoundException e => new NotFoundException(e.Message),
                Legacy.Exceptions.InternalServerException e => new InternalServerException(e.Message),
                Legacy.Exceptions.ArchivingInProgressException e => new ArchivingInProgressException(e.Message, e),
                Legacy.Exceptions.ValidationException e => new ValidationException(e.Message),
                Legacy.Exceptions.RemoteDataStoreClientException e => new RemoteDataStoreClientException(e.Message, e)
            };
        }

        #endregion

        #region Helper methods for DTO conversion

        /// <summary>
        /// Copies each fixture field one to one; LockedUtcTime is read from the legacy property
        /// spelled LockedUTcTime. A null input gives a null output, which GetFixture places
        /// straight into its response.
        /// </summary>
        private static FixtureDto? ConvertFromLegacyFixtureDto(DataContracts.Common.FixtureDto? legacyFixtureDto)
        {
            if (legacyFixtureDto == null)
            {
                return null;
            }

            return new FixtureDto
            {
                FixtureId = legacyFixtureDto.FixtureId,
                LockedUtcTime = legacyFixtureDto.LockedUTcTime,
                IsGameFinalized = legacyFixtureDto.IsGameFinalized,
                EventCount = legacyFixtureDto.EventCount,
                Metadata = legacyFixtureDto.Metadata,
                LastUpdatedTimeUtc = legacyFixtureDto.LastUpdatedTimeUtc,
                IsFixtureLocked = legacyFixtureDto.IsFixtureLocked,
                IsFixtureLockedByGivenKey = legacyFixtureDto.IsFixtureLockedByGivenKey
            };
        }

        /// <summary>
        /// Used by ConvertAll in GetEvents and GetEventsBatch. A null input gives a null output, so
        /// null list entries survive as null entries rather than being dropped.
        /// </summary>
        private static EventDto? ConvertFromLegacyEventDto(DataContracts.Common.EventDto? legacyEventDto)
        {
            if (legacyEventDto == null)
            {
                return null;
            }

            return new EventDto
            {
                FixtureId = legacyEventDto.FixtureId,
                SequenceNo = legacyEventDto.SequenceNo,
                Data = legacyEventDto.Data,
                DataHash = legacyEventDto.DataHash
            };
        }

        /// <summary>
        /// Mirror of ConvertFromLegacyEventDto, used by AppendEvents. The same four fields are
        /// copied in the other direction, so a field added on one side needs adding to both
        /// converters.
        /// </summary>
        private static DataContracts.Common.EventDto? ConvertToLegacyEventDto(EventDto? eventDto)
        {
            if (eventDto == null)
            {
                return null;
            }

            return new DataContracts.Common.EventDto
            {
                FixtureId = eventDto.FixtureId,
                SequenceNo = eventDto.SequenceNo,
                Data = eventDto.Data,
                DataHash = eventDto.DataHash
            };
        }

        /// <summary>
        /// Used by GetFixtureFiles. Copies FileId, Metadata, Payload and Url, and returns null for
        /// a null entry.
        /// </summary>
        private static FileDto? ConvertFromLegacyFileDto(DataContracts.Common.FileDto? legacyFileDto)
        {
            if (legacyFileDto == null)
            {
                return null;
            }

            return new FileDto
            {
                FileId = legacyFileDto.FileId,
                Metadata = legacyFileDto.Metadata,
                Payload = legacyFileDto.Payload,
                Url = legacyFileDto.Url
            };
        }

        /// <summary>
        /// Mirror of ConvertFromLegacyFileDto, used only by SaveFixtureFile. Its null-in, null-out
        /// rule is what lets a null File reach the legacy request.
        /// </summary>
        private static DataContracts.Common.FileDto? ConvertToLegacyFileDto(FileDto? fileDto)
        {
            if (fileDto == null)
            {
                return null;
            }

            return new DataContracts.Common.FileDto
            {
                FileId = fileDto.FileId,
                Metadata = fileDto.Metadata,
                Payload = fileDto.Payload,
                Url = fileDto.Url
            };
        }

        #endregion
    }
}
