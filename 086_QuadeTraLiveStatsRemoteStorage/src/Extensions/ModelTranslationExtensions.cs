/*
 * Maps model-layer enums onto the remote storage contract enums of the same member names, one case
 * per member. The prematch provider conversion is public and nullable. The feed type, schema and
 * source conversions are internal and are used by LocalStorageTranslationExtensions when building
 * FeedSettings. Every switch throws ArgumentOutOfRangeException for a value it does not list.
 */
using System;
using QuadeTra.LiveStats.RemoteStorage.Contracts;

namespace QuadeTra.LiveStats.RemoteStorage.Extensions;

public static class ModelTranslationExtensions
{
    // prematchProvider
    public static PrematchProvider? ToRemoteStoragePrematchProvider(this LiveStats.Models.PrematchProvider? value)
    {
        // A null provider means none is set and passes through as null. For example, a null input
        // returns null, and FixturesApi becomes the contract FixturesApi.
        if (value.HasValue)
        {
            switch (value.Value)
            {
                case LiveStats.Models.PrematchProvider.FixturesApi:
                    return PrematchProvider.FixturesApi;
                case LiveStats.Models.PrematchProvider.StatsEngine:
                    return PrematchProvider.StatsEngine;
                default:
                    // Reached only for a non-null value outside the two listed members. The
                    // exception records the offending value.
                    throw new ArgumentOutOfRangeException(nameof(value), value, null);
            }
        }
        return null;
    }
    
    // streaming
    internal static FeedType ToRemoteStorageFeedType(this LiveStats.Models.FeedType value)
    {
        // Five feed types are mapped. A new model member needs a case here, or conversion of any
        // feed using it throws.
        switch (value)
        {
            case LiveStats.Models.FeedType.RemoteDataStore:
                return FeedType.RemoteDataStore;
            case LiveStats.Models.FeedType.StatsEngine:
                return FeedType.StatsEngine;
            case LiveStats.Models.FeedType.RemoteDataPublisher:
                return FeedType.RemoteDataPublisher;
            case LiveStats.Models.FeedType.Heartbeat:
                return FeedType.Heartbeat;
            case LiveStats.Models.FeedType.DataPlatform:
                return FeedType.DataPlatform;
            default:
                throw new ArgumentOutOfRangeException(nameof(value), value, null);
        }
    }
    
    internal static FeedSchema ToRemoteStorageFeedSchema(this LiveStats.Models.FeedSchema value)
    {
        // Four schemas are mapped. The reverse switch in RemoteStorageTranslationExtensions lists
        // the same four, so converting a value out and back returns the same member.
        switch (value)
        {
            case LiveStats.Models.FeedSchema.Standardized:
                return FeedSchema.Standardized;
            case LiveStats.Models.FeedSchema.Msp:
                return FeedSchema.Msp;
            case LiveStats.Models.FeedSchema.DomainEvents:
                return FeedSchema.DomainEvents;
            case LiveStats.Models.FeedSchema.DataWarehouse:
                return FeedSchema.DataWarehouse;
            default:
                throw new ArgumentOutOfRangeException(nameof(value), value, null);
        }
    }
    
    internal static FeedSource ToRemoteStorageFeedSource(this LiveStats.Models.FeedSource value)
    {
        // Only LiveStats and Isd are mapped. One unmapped entry in a feed's Sources list makes the
        // whole feed conversion throw.
        switch (value)
        {
            case LiveStats.Models.FeedSource.LiveStats:
                return FeedSource.LiveStats;
            case LiveStats.Models.FeedSource.Isd:
                return FeedSource.Isd;
            default:
                throw new ArgumentOutOfRangeException(nameof(value), value, null);
        }
    }
}
