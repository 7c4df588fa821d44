/*
 * Builds random rosters for training games, drawing names from the shared NamesRegistry and
 * positions and heights from one static Random. GeneratePlayers numbers players from 1 and marks
 * the first as captain; GeneratePlayer fills each other field from the id or at random. The class
 * also holds helpers that stamp an event with a fixture id, the current UTC time and fresh
 * metadata, and that derive license options from the default license provider.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.Domain.Translators;
using QuadeTra.LiveStats.Basketball.Hubs.Extensions;
using QuadeTra.LiveStats.Hubs.Licensing;
using QuadeTra.LiveStats.Hubs.Licensing.Extensions;
using QuadeTra.LiveStats.Licensing.Services;
using DateTime = System.DateTime;

namespace QuadeTra.LiveStats.Basketball.Hubs.GameSetup.Training;

public class TrainingGameEventsGenerator
{
    private static readonly Random _random = new Random();
    private readonly IDefaultLicenseProvider _defaultLicenseProvider;

    /// <summary>
    /// Lazy defers the registry's static name loading until the first name is drawn.
    /// </summary>
    private static readonly Lazy<NamesRegistry> _namesRegistry = new Lazy<NamesRegistry>(() => new NamesRegistry());

    public TrainingGameEventsGenerator(IDefaultLicenseProvider defaultLicenseProvider)
    {
        _defaultLicenseProvider = defaultLicenseProvider;
    }

    private static void GenerateMetadata(Event @event, string fixtureId)
    {
        @event.FixtureId = fixtureId;
        @event.UtcEventTime = DateTime.UtcNow;
        @event.Metadata = new EventMetadata();
    }

    public List<PlayerInfoDto> GeneratePlayers(TeamIdDto teamId, int playerCount)
    {
        var players = new List<PlayerInfoDto>();

        // Ids run from 1 to playerCount inclusive. For playerCount 12 this gives ids 1 to 12 with
        // player 1 as captain; a count of zero or less gives an empty list.
        for (int playerId = 1; playerId < playerCount + 1; playerId++)
        {
            var player = GeneratePlayer(playerId);

            if (playerId == 1)
            {
                player.IsCaptain = true;
            }

            if (playerId < 6)
            {
                player.IsActive = true;
            }

            players.Add(player);
        }

        return players;
    }

    public PlayerInfoDto GeneratePlayer(int playerId)
    {
        // The external id and the shirt number both repeat the player id. Random.Next(180, 220)
        // excludes its upper bound, so heights run from 180 to 219, stored as strings.
        return new PlayerInfoDto
        {
            PlayerId = playerId,
            Name = GenerateFirstname(),
            Surname = GenerateLastname(),
            InternationalName = string.Empty,
            InternationalSurname = string.Empty,
            ExternalId = playerId,
            DwhExternalId = string.Empty,
            Position = GetPosition(),
            ShirtNumber = playerId.ToString(),
            IsActive = true,
            IsCaptain = false,
            Height = _random.Next(180, 220).ToString()
        };
    }

    private static string GenerateFirstname()
    {
        var firstNames = _namesRegistry.Value.GetFirstNames();

        // Random.Next(Length) returns 0 to Length - 1, and the registry never returns an empty
        // array, so the index always exists.
        return firstNames[_random.Next(firstNames.Length)];
    }

    private static string GenerateLastname()
    {
        var lastNames = _namesRegistry.Value.GetLastNames();

        return lastNames[_random.Next(lastNames.Length)];
    }

    private static string GetPosition()
    {
        var positions = new List<string> {"C", "F", "G"};
        return positions[_random.Next(0, positions.Count)];
    }

    /// <summary>
    /// Builds options from the fixed "ALTAVAN Default" license and always enables the TV feed.
    /// </summary>
    private LicenseOptionsDto GetLicenseOptions(string fixtureId)
    {
        var options = _defaultLicenseProvider.GetLicense(null, "ALTAVAN Default").ToHubModel()
            .ToCommandOptions(fixtureId)
            .Translate();
        options.Tvfeed = true;
        return options;
    }
}
