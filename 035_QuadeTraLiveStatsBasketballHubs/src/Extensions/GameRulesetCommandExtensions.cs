/*
 * Converts ruleset and data-contract enum values into their domain command counterparts, one
 * switch per type, so commands can be built from ruleset settings and client requests. Each
 * mapping is name-for-name, and any value without a case throws ArgumentOutOfRangeException, so a
 * member added to a source enum needs a case here. The aliases above make the bare
 * PossessionHandling and SignatureType names refer to the command types, which is why the source
 * types are written with their namespaces.
 */
using System;
using QuadeTra.LiveStats.Basketball.Domain.Commands;
using QuadeTra.LiveStats.Basketball.Domain.Commands.GameSetup;
using QuadeTra.LiveStats.Basketball.Rulesets.Extensions;
using QuadeTra.LiveStats.Basketball.Rulesets.Models.Actions;
using QuadeTra.LiveStats.Basketball.Rulesets.Models.Games;
using PossessionHandling = QuadeTra.LiveStats.Basketball.Domain.Commands.GameSetup.PossessionHandling;
using SignatureType = QuadeTra.LiveStats.Basketball.Domain.Commands.SignatureType;

namespace QuadeTra.LiveStats.Basketball.Hubs.Extensions
{
    public static class GameRulesetCommandExtensions
    {
        /// <summary>
        /// Has the same three cases as ToEventPossessionHandling, but the target is the command
        /// enum rather than the contract DTO.
        /// </summary>
        public static PossessionHandling ToCommandPossessionHandling(this Rulesets.Models.Games.PossessionHandling value)
        {
            switch (value)
            {
                case Rulesets.Models.Games.PossessionHandling.Fiba:
                    return PossessionHandling.Fiba;
                case Rulesets.Models.Games.PossessionHandling.Meltania:
                    return PossessionHandling.Meltania;
                case Rulesets.Models.Games.PossessionHandling.None:
                    return PossessionHandling.None;
                default:
                    throw new ArgumentOutOfRangeException(nameof(value), value, null);
            }
        }

        /// <summary>
        /// Only the BallHandling and LostBall turnover kinds have a command subtype here; any other
        /// JumpBallTurnoverType value throws.
        /// </summary>
        public static ActionSubtype ToCommandActionSubtype(this JumpBallTurnoverType value)
        {
            switch (value)
            {
                case JumpBallTurnoverType.BallHandling:
                    return ActionSubtype.BallHandling;
                case JumpBallTurnoverType.LostBall:
                    return ActionSubtype.LostBall;
                default:
                    throw new ArgumentOutOfRangeException(nameof(value), value, null);
            }
        }

        /// <summary>
        /// Maps the signature role sent by a client onto the command's signature role. The team
        /// protest and coach slots stay separate per team, so Team1 maps to Team1 and Team2 maps to
        /// Team2.
        /// </summary>
        public static SignatureType ToCommandSignatureType(this DataContracts.SignatureTypeDto value)
        {
            switch (value)
            {
                case DataContracts.SignatureTypeDto.Scorer:
                    return SignatureType.Scorer;
                case DataContracts.SignatureTypeDto.AssistantScorer:
                    return SignatureType.AssistantScorer;
                case DataContracts.SignatureTypeDto.Timer:
                    return SignatureType.Timer;
                case DataContracts.SignatureTypeDto.ShotClockOperator:
                    return SignatureType.ShotClockOperator;
                case DataContracts.SignatureTypeDto.Umpire1:
                    return SignatureType.Umpire1;
                case DataContracts.SignatureTypeDto.Umpire2:
                    return SignatureType.Umpire2;
                case DataContracts.SignatureTypeDto.CrewChief:
                    return SignatureType.CrewChief;
                case DataContracts.SignatureTypeDto.Team1Protest:
                    return SignatureType.Team1Protest;
                // Neither the contract nor the command type has an assistant coach signature, for
                // either team, so there is no assistant coach case.
                case DataContracts.SignatureTypeDto.Team1Coach:
                    return SignatureType.Team1Coach;
                case DataContracts.SignatureTypeDto.Team2Protest:
                    return SignatureType.Team2Protest;
                case DataContracts.SignatureTypeDto.Team2Coach:
                    return SignatureType.Team2Coach;
                default:
                    throw new ArgumentOutOfRangeException(nameof(value), value, null);
            }
        }
    }
}
