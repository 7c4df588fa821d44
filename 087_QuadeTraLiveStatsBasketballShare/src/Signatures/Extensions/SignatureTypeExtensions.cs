/*
 * Maps the ruleset's signature types to the matching data-contract signature types, with one case
 * per member; for example, SignatureType.CrewChief becomes SignatureTypeDto.CrewChief.
 */
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.Rulesets.Models.Games;

namespace QuadeTra.LiveStats.Basketball.SharedAggregators.Signatures.Extensions;

public static class SignatureTypeExtensions
{
    public static SignatureTypeDto ToEventSignatureType(this SignatureType value)
    {
        // Any value without a case throws ArgumentOutOfRangeException, so a new SignatureType
        // member needs a case here before GameSignatureService meets it in a configured list, or
        // that service's queries throw.
        return value switch
        {
            SignatureType.Scorer => SignatureTypeDto.Scorer,
            SignatureType.AssistantScorer => SignatureTypeDto.AssistantScorer,
            SignatureType.Timer => SignatureTypeDto.Timer,
            SignatureType.ShotClockOperator => SignatureTypeDto.ShotClockOperator,
            SignatureType.Umpire1 => SignatureTypeDto.Umpire1,
            SignatureType.Umpire2 => SignatureTypeDto.Umpire2,
            SignatureType.CrewChief => SignatureTypeDto.CrewChief,
            SignatureType.Team1Protest => SignatureTypeDto.Team1Protest,
            SignatureType.Team2Protest => SignatureTypeDto.Team2Protest,
            SignatureType.Team1Coach => SignatureTypeDto.Team1Coach,
            SignatureType.Team2Coach => SignatureTypeDto.Team2Coach,
            _ => throw new ArgumentOutOfRangeException(nameof(value), value, null)
        };
    }
}
