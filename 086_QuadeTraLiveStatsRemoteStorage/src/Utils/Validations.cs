namespace QuadeTra.LiveStats.RemoteStorage.Utils
{
    using QuadeTra.LiveStats.DataContracts.Events;
    using QuadeTra.LiveStats.LocalStorage.LocalGames;
    using QuadeTra.LiveStats.RemoteDataStore.Contracts.V1.Common;
    using QuadeTra.LiveStats.RemoteStorage.Exceptions;

    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;

    /// <summary>
    /// Validations for remote storage.
    /// </summary>
    public static class Validations
    {
        /// <summary>
        /// Validate events sequence.
        /// </summary>
        /// <param name="fixtureId">fixture ID on which validation need to perform.</param>
        /// <param name="events">events list that frr validation.</param>
        /// <exception cref="DataMisalignedException">Throws exception when some data event has been missed.</exception>
        public static void ValidateEventsSequence(string fixtureId, IReadOnlyCollection<Event> events)
        {
            // An empty collection yields null, which never equals a count, so empty input throws.
            // Sequence numbers must run contiguously from 1 and the last must be highest. Example:
            // 5 events ending at 5 pass, and 5 events ending at 6 throw.
            int? lastEventSequenceNo = events.LastOrDefault()?.SequenceNo;

            if (lastEventSequenceNo != events.Count)
            {
                throw new DataMisalignedException($"Highest event sequence received ({lastEventSequenceNo}) from RDS is not same as event count ({events.Count}) received for fixture {fixtureId}.");
            }
        }

        /// <summary>
        /// Validate fixture last updated time.
        /// </summary>
        /// <param name="localGame">Current local game fixture.</param>
        /// <param name="remoteFixture">Remote game fixture.</param>
        /// <exception cref="DataMismatchException">Throws exception when remote updated pass is before.</exception>
        public static void ValidateFixtureUpdatedTime(LocalGame localGame, FixtureDto remoteFixture)
        {
            // A value with unspecified kind is treated as local time by ToUniversalTime.
            var remoteGameLastUpdateTime = remoteFixture.LastUpdatedTimeUtc.ToUniversalTime();

            // Equal times pass. Only a remote time later than the local record throws.
            if (remoteGameLastUpdateTime > localGame.RemoteGameLastUpdatedAtUtc)
            {
                throw new DataMismatchException($"Post game edit submittable fixture {remoteFixture.FixtureId} has earlier remote updated time than remote storage." +
                    $"Remote Last updated time - {remoteGameLastUpdateTime} , local : {localGame.RemoteGameLastUpdatedAtUtc}");
            }
        }

        /// <summary>
        /// Gets called when local events count is less than events count at remote store.
        /// </summary>
        /// <param name="localEvents">local game events.</param>
        /// <param name="remoteFixture">Remote fixture.</param>
        public static void ValidateEventsCount(IReadOnlyCollection<Event> localEvents, FixtureDto remoteFixture)
        {
            // Equal counts pass. The check throws only when the local side has fewer events.
            if (localEvents.Count < remoteFixture.EventCount)
            {
                throw new DataMismatchException($"Post game edit submittable fixture {remoteFixture.FixtureId} has less events than remote storage." +
                    $"Remote events count : {remoteFixture.EventCount} , local : {localEvents.Count}");
            }
        }

        /// <summary>
        /// NotNull lets the analyzer treat remoteFixture as non-null after this returns without
        /// throwing.
        /// </summary>
        public static void ValidateGameExists(string fixtureId, [NotNull] FixtureDto remoteFixture)
        {
            if (remoteFixture == null)
            {
                throw new GameNotFoundInRemoteStorageException($"[{fixtureId}] Fixture was not found in remote storage.");
            }
        }
        
        public static void ValidateGameIsFinalized(string fixtureId, FixtureDto remoteFixture)
        {
            // remoteFixture must not be null, so ValidateGameExists is expected to run first.
            if (!remoteFixture.IsGameFinalized)
            {
                throw new GameNotFinalizedException($"[{fixtureId}] Fixture was not finalized in remote storage.");
            }
        }
    }
}
