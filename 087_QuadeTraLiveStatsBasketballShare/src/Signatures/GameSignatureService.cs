/*
 * Answers signature queries for a fixture by reading its game ruleset. Each query checks a
 * configuration flag, takes the configured list of signature types, looks each type up in the
 * signature service, and pairs the result with its data-contract type. GetSignatures keeps every
 * configured type whatever its status, while GetSignedSignatures keeps only those marked Signed.
 * ClearAllSignatures hands clearing to the signature service and logs it.
 */
using QuadeTra.LiveStats.Basketball.Rulesets.Models.Games;
using QuadeTra.LiveStats.Basketball.Rulesets.Services;
using QuadeTra.LiveStats.Basketball.SharedAggregators.Signatures.Extensions;
using QuadeTra.LiveStats.Basketball.SharedAggregators.Signatures.Models;
using QuadeTra.LiveStats.Signatures;
using QuadeTra.LiveStats.Signatures.Models;
using Microsoft.Extensions.Logging;

namespace QuadeTra.LiveStats.Basketball.SharedAggregators.Signatures;

public sealed class GameSignatureService : IGameSignatureService
{
    private readonly IGameRulesetProvider _gameRulesetProvider;
    private readonly ISignatureService _signatureService;
    private readonly ILogger<GameSignatureService> _logger;

    public GameSignatureService(
        IGameRulesetProvider gameRulesetProvider,
        ISignatureService signatureService,
        ILogger<GameSignatureService> logger)
    {
        _gameRulesetProvider = gameRulesetProvider;
        _signatureService = signatureService;
        _logger = logger;
    }

    /// <summary>
    /// Returns one entry per configured post-game type, signed or not, in the order the ruleset
    /// lists them; when post-game signatures are disabled, the result is an empty array.
    /// </summary>
    public GameSignature[] GetPostGameSignatures(string fixtureId)
    {
        var ruleset = _gameRulesetProvider.GetGameRuleset(fixtureId);

        if (!ruleset.Game.Configuration.ArePostGameSignaturesEnabled)
        {
            return Array.Empty<GameSignature>();
        }

        return GetSignatures(fixtureId, ruleset.Game.Configuration.AvailablePostGameSignatures);
    }

    public GameSignature[] GetPreGameSignatures(string fixtureId)
    {
        var ruleset = _gameRulesetProvider.GetGameRuleset(fixtureId);

        if (!ruleset.Game.Configuration.ArePreGameSignaturesEnabled)
        {
            return Array.Empty<GameSignature>();
        }

        return GetSignatures(fixtureId, ruleset.Game.Configuration.AvailablePreGameSignatures);
    }

    /// <summary>
    /// Unlike the pre-game and post-game queries, this one drops protest signatures that are not
    /// Signed.
    /// </summary>
    public GameSignature[] GetSignedGameProtestSignatures(string fixtureId)
    {
        var ruleset = _gameRulesetProvider.GetGameRuleset(fixtureId);

        if (!ruleset.Game.Configuration.IsGameProtestEnabled)
        {
            return Array.Empty<GameSignature>();
        }

        return GetSignedSignatures(fixtureId, ruleset.Game.Configuration.AvailableGameProtestSignatures);
    }

    /// <summary>
    /// Gathers signed pre-game, post-game and protest signatures in that order, adding each group
    /// only when its flag is on.
    /// </summary>
    public GameSignature[] GetAllSignedGameSignatures(string fixtureId)
    {
        var ruleset = _gameRulesetProvider.GetGameRuleset(fixtureId);

        // The post-game flag gates the whole result: with it off, nothing is returned, even when
        // pre-game or protest signatures are enabled.
        if (!ruleset.Game.Configuration.ArePostGameSignaturesEnabled)
        {
            return Array.Empty<GameSignature>();
        }

        var signatures = new List<GameSignature>();

        if (ruleset.Game.Configuration.ArePreGameSignaturesEnabled)
        {
            signatures.AddRange(GetSignedSignatures(fixtureId, ruleset.Game.Configuration.AvailablePreGameSignatures));
        }

        if (ruleset.Game.Configuration.ArePostGameSignaturesEnabled)
        {
            signatures.AddRange(GetSignedSignatures(fixtureId, ruleset.Game.Configuration.AvailablePostGameSignatures));
        }

        if (ruleset.Game.Configuration.IsGameProtestEnabled)
        {
            signatures.AddRange(GetSignedSignatures(fixtureId, ruleset.Game.Configuration.AvailableGameProtestSignatures));
        }

        return signatures.ToArray();
    }

    /// <summary>
    /// The fixture id serves both as the key passed to the signature service and as a structured
    /// log field.
    /// </summary>
    public void ClearAllSignatures(string fixtureId)
    {
        _signatureService.ClearAll(fixtureId);

        _logger.LogInformation("[{fixtureId}] Cleared all signatures", fixtureId);
    }

    private GameSignature[] GetSignatures(string fixtureId, IReadOnlyCollection<SignatureType> signatureTypes)
    {
        var signatures = new List<GameSignature>();

        foreach (var signatureType in signatureTypes)
        {
            // The lookup key is the enum member's name, so renaming a SignatureType member changes
            // which stored signature is found.
            var signatureId = new SignatureId
            {
                Type = signatureType.ToString()
            };

            var signature = _signatureService.Get(fixtureId, signatureId);

            // Every configured type gets an entry, so callers also see slots that are not yet
            // signed.
            signatures.Add(new GameSignature
            {
                Type = signatureType.ToEventSignatureType(),
                Signature = signature
            });
        }

        return signatures.ToArray();
    }

    private GameSignature[] GetSignedSignatures(string fixtureId, IReadOnlyCollection<SignatureType> signatureTypes)
    {
        var signatures = new List<GameSignature>();

        foreach (var signatureType in signatureTypes)
        {
            var signatureId = new SignatureId
            {
                Type = signatureType.ToString()
            };

            var signature = _signatureService.Get(fixtureId, signatureId);

            // Any other status is skipped, so the result can be shorter than the configured list;
            // for example, three configured types with one signed give one entry.
            if (signature.Status == SignatureStatus.Signed)
            {
                signatures.Add(new GameSignature
                {
                    Type = signatureType.ToEventSignatureType(),
                    Signature = signature
                });
            }
        }

        return signatures.ToArray();
    }
}
