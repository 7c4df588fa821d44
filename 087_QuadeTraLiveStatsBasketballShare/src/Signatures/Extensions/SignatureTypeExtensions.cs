using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.Rulesets.Models.Games;

namespace QuadeTra.LiveStats.Basketball.SharedAggregators.Signatures.Extensions;

public static class SignatureTypeExtensions
{
    /// <summary>
    /// Maps each ruleset signature type to its event-contract counterpart by name. Any value
    /// outside this list throws ArgumentOutOfRangeException, so adding a member to SignatureType
    /// needs a matching arm here. Otherwise reading signatures for a ruleset that lists the new
    /// type will fail.
    /// </summary>
    public static SignatureTypeDto ToEventSignatureType(this SignatureType value)
    {
        return value switch
        {
            SignatureType.HeadCoach => SignatureTypeDto.HeadCoach,
            SignatureType.AssistantCoach => SignatureTypeDto.AssistantCoach,
            SignatureType.Player => SignatureTypeDto.Player,
            SignatureType.TechnicalDelegate => SignatureTypeDto.TechnicalDelegate,
            SignatureType.MatchCommissioner => SignatureTypeDto.MatchCommissioner,
            SignatureType.CrewChief => SignatureTypeDto.CrewChief,
            SignatureType.DownloadDelegate => SignatureTypeDto.DownloadDelegate,
            SignatureType.CourtCommissioner => SignatureTypeDto.CourtCommissioner,
            SignatureType.HomeTeamRepresentative => SignatureTypeDto.HomeTeamRepresentative,
            SignatureType.AwayTeamRepresentative => SignatureTypeDto.AwayTeamRepresentative,
            SignatureType.TeamOfficial => SignatureTypeDto.TeamOfficial,
            _ => throw new ArgumentOutOfRangeException(nameof(value), value, null)
        };
    }
}
