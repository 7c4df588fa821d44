/*
 * Converts local storage streaming settings and statistician data into the remote storage contract
 * types. The two public entry points return null for a null argument and otherwise map each
 * element of their collections through private helpers, materialising the results as arrays. Feed
 * type, schema and source values go through the internal switches in ModelTranslationExtensions.
 * Role and authentication enums are mapped here by matching member names. Any enum value without a
 * case throws ArgumentOutOfRangeException, which aborts the whole conversion instead of producing
 * a partial result.
 */
using System;
using System.Linq;
using QuadeTra.LiveStats.RemoteStorage.Contracts;
using LocalGames = QuadeTra.LiveStats.LocalStorage.LocalGames;

namespace QuadeTra.LiveStats.RemoteStorage.Extensions;

public static class LocalStorageTranslationExtensions
{
    // streaming
    public static StreamingSettings ToRemoteStorageStreamingSettings(this QuadeTra.LiveStats.LocalStorage.Streaming.StreamingSettings value)
    {
        // Only the settings object itself gets the null shortcut. SubscribersSettings and
        // PublisherSettings must be non-null, because Enumerable.Select throws
        // ArgumentNullException on a null source.
        if (value == null)
        {
            return null;
        }

        return new StreamingSettings
        {
            SubscribersSettings = value.SubscribersSettings.Select(x => x.ToRemoteStorageFeedSettings()).ToArray(),
            PublisherSettings = value.PublisherSettings.Select(x => x.ToRemoteStorageFeedSettings()).ToArray(),
        };
    }

    /// <summary>
    /// Copies IsEnabled unchanged and converts Type, Schema and each Sources entry with the
    /// ModelTranslationExtensions switches. Sources becomes a List, while the enclosing feed
    /// collections are arrays.
    /// </summary>
    private static FeedSettings ToRemoteStorageFeedSettings(this LocalStorage.Streaming.FeedSettings value)
    {
        return new FeedSettings
        {
            IsEnabled = value.IsEnabled,
            Type = value.Type.ToRemoteStorageFeedType(),
            Schema = value.Schema.ToRemoteStorageFeedSchema(),
            Sources = value.Sources.Select(x => x.ToRemoteStorageFeedSource()).ToList()
        };
    }

    // statistician
    public static StatisticianData ToRemoteStorageStatisticianData(this LocalGames.StatisticianData value)
    {
        // Null in gives null out. Statisticians and StatisticianIdentities are converted
        // independently, so their order and counts are kept as they are, with no matching between
        // the two arrays.
        if (value == null)
        {
            return null;
        }

        return new StatisticianData
        {
            Statisticians = value.Statisticians.Select(x => x.ToRemoteStorageStatistician()).ToArray(),
            StatisticianIdentities = value.StatisticianIdentities.Select(x => x.ToRemoteStorageStatisticianIdentity()).ToArray()
        };
    }
    
    private static Statistician ToRemoteStorageStatistician(this QuadeTra.LiveStats.LocalStorage.LocalGames.Statistician value)
    {
        return new Statistician
        {
            Id = value.Id,
            Name = value.Name,
            Surname = value.Surname,
            Role = value.Role.ToRemoteStorageStatisticianRole()
        };
    }
    
    /// <summary>
    /// The null-conditional call keeps a missing AuthType as null. Only a non-null value reaches
    /// the switch and can throw.
    /// </summary>
    private static StatisticianIdentity ToRemoteStorageStatisticianIdentity(this LocalGames.StatisticianIdentity value)
    {
        return new StatisticianIdentity
        {
            Id = value.Id,
            AuthType = value.AuthType?.ToRemoteStorageAuthenticationType()
        };
    }
    
    /// <summary>
    /// UserAuth is the only member with a case, so any other authentication value throws.
    /// </summary>
    private static AuthenticationType ToRemoteStorageAuthenticationType(this LocalGames.AuthenticationType value)
    {
        switch (value)
        {
            case LocalGames.AuthenticationType.UserAuth:
                return AuthenticationType.UserAuth;
            default:
                throw new ArgumentOutOfRangeException(nameof(value), value, null);
        }
    }
    
    /// <summary>
    /// Only Operator and Caller are mapped one to one. Any other role value, such as an integer
    /// cast to the enum, throws.
    /// </summary>
    private static StatisticianRole ToRemoteStorageStatisticianRole(this LocalGames.StatisticianRole value)
    {
        switch (value)
        {
            case LocalGames.StatisticianRole.Operator:
                return StatisticianRole.Operator;
            case LocalGames.StatisticianRole.Caller:
                return StatisticianRole.Caller;
            default:
                throw new ArgumentOutOfRangeException(nameof(value), value, null);
        }
    }
}
