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
        /// Maps the ruleset enum onto the command enum of the same name, aliased above because both
        /// names are in scope.
        /// </summary>
        public static PossessionHandling ToCommandPossessionHandling(this Rulesets.Models.Games.PossessionHandling value)
        {
            switch (value)
            {
                case Rulesets.Models.Games.PossessionHandling.JumpBallToStart:
                    return PossessionHandling.JumpBallToStart;
                case Rulesets.Models.Games.PossessionHandling.AlternatingPossession:
                    return PossessionHandling.AlternatingPossession;
                case Rulesets.Models.Games.PossessionHandling.NoPossessionArrow:
                    return PossessionHandling.NoPossessionArrow;
                default:
                    // A value added to the ruleset enum without a case here throws instead of
                    // mapping silently to a wrong value.
                    throw new ArgumentOutOfRangeException(nameof(value), value, null);
            }
        }

        /// <summary>
        /// Only team control and backcourt violation have a command subtype; any other jump ball
        /// turnover type throws.
        /// </summary>
        public static ActionSubtype ToCommandActionSubtype(this JumpBallTurnoverType value)
        {
            switch (value)
            {
                case JumpBallTurnoverType.TeamControl:
                    return ActionSubtype.TeamControl;
                case JumpBallTurnoverType.BackcourtViolation:
                    return ActionSubtype.BackcourtViolation;
                default:
                    throw new ArgumentOutOfRangeException(nameof(value), value, null);
            }
        }

        /// <summary>
        /// Converts the signature type from the client contract into the command type.
        /// </summary>
        public static SignatureType ToCommandSignatureType(this DataContracts.SignatureTypeDto value)
        {
            switch (value)
            {
                case DataContracts.SignatureTypeDto.HomeScorerSignature:
                    return SignatureType.HomeScorerSignature;
                case DataContracts.SignatureTypeDto.HomeScorerInitials:
                    return SignatureType.HomeScorerInitials;
                case DataContracts.SignatureTypeDto.AwayScorerSignature:
                    return SignatureType.AwayScorerSignature;
                case DataContracts.SignatureTypeDto.AwayScorerInitials:
                    return SignatureType.AwayScorerInitials;
                case DataContracts.SignatureTypeDto.HomeTimekeeperSignature:
                    return SignatureType.HomeTimekeeperSignature;
                case DataContracts.SignatureTypeDto.HomeTimekeeperInitials:
                    return SignatureType.HomeTimekeeperInitials;
                case DataContracts.SignatureTypeDto.AwayTimekeeperSignature:
                    return SignatureType.AwayTimekeeperSignature;
                case DataContracts.SignatureTypeDto.AwayTimekeeperInitials:
                    return SignatureType.AwayTimekeeperInitials;
                // Only the home side has an assistant coach signature; there is no away
                // counterpart, so no away assistant case exists.
                case DataContracts.SignatureTypeDto.HomeHeadCoach:
                    return SignatureType.HomeHeadCoach;
                case DataContracts.SignatureTypeDto.HomeAssistantCoach:
                    return SignatureType.HomeAssistantCoach;
                case DataContracts.SignatureTypeDto.AwayHeadCoach:
                    return SignatureType.AwayHeadCoach;
                // Any contract value without a matching case throws, so a new signature type must
                // be added here as well.
                default:
                    throw new ArgumentOutOfRangeException(nameof(value), value, null);
            }
        }
    }
}
