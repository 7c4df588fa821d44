using System;
using GDTO = QuadeTra.LiveStats.Basketball.DataContracts;
using GLS = QuadeTra.LiveStats.Models;

namespace QuadeTra.LiveStats.Basketball.DataTransfer.Extensions
{
    // Maps between local game states and Data Transfer Object (DTO) states.
    static class GameStateExtensions
    {
        /// <summary>
        /// Mapping between DataContract enum states and LocalGame enum states. Local state should take into account
        /// the state of the Game File so we need to provide a convenient overload implementation of it
        /// </summary>
        public static GLS.GameState ToLocalGameState(this GDTO.MatchStateDto value, GDTO.FinishStateDto? type)
        {
            // Any unmatched state, including Finalised with an unknown finish type, falls through
            // to InProgress.
            switch (value)
            {
                case GDTO.MatchStateDto.Unknown:
                    return GLS.GameState.Unknown;
                case GDTO.MatchStateDto.NotStarted:
                    return GLS.GameState.NotStarted;
                case GDTO.MatchStateDto.InProgress:
                    return GLS.GameState.InProgress;
                case GDTO.MatchStateDto.Suspended:
                    return GLS.GameState.Suspended;
                case GDTO.MatchStateDto.Paused:
                    return GLS.GameState.Paused;
                case GDTO.MatchStateDto.Finalised:
                    switch (type)
                    {
                        // A finalised game with no finish type is treated as complete.
                        case null:
                        case GDTO.FinishStateDto.Complete:
                            return GLS.GameState.Final;
                        case GDTO.FinishStateDto.Incomplete:
                            return GLS.GameState.Incomplete;
                    }
                    break;
            }

            return GLS.GameState.InProgress;
        }

        /// <summary>
        /// Mapping between LocalGame enum states and DataContract enum states 
        /// </summary>
        public static GDTO.MatchStateDto ToGameFileState(this GLS.GameState value)
        {
            // Final and Incomplete both map to Finalised; the distinction travels separately
            // through ToGameFileFinishType.
            switch (value)
            {
                case GLS.GameState.Unknown:
                    return GDTO.MatchStateDto.Unknown;
                case GLS.GameState.NotStarted:
                    return GDTO.MatchStateDto.NotStarted;
                case GLS.GameState.InProgress:
                    return GDTO.MatchStateDto.InProgress;
                case GLS.GameState.Suspended:
                    return GDTO.MatchStateDto.Suspended;
                case GLS.GameState.Paused:
                    return GDTO.MatchStateDto.Paused;
                case GLS.GameState.Final:
                case GLS.GameState.Incomplete:
                    return GDTO.MatchStateDto.Finalised;
            }

            // States not listed above throw instead of being mapped.
            throw new ArgumentOutOfRangeException(nameof(value), value, null);
        }

        /// <summary>
        /// Mapping between LocalGame enum state to DataContract finish type
        /// </summary>
        public static GDTO.FinishStateDto? ToGameFileFinishType(this GLS.GameState value)
        {
            // Only finished states carry a finish type; all the others give null.
            switch (value)
            {
                case GLS.GameState.Unknown:
                case GLS.GameState.NotStarted:
                case GLS.GameState.InProgress:
                case GLS.GameState.Suspended:
                case GLS.GameState.Paused:
                    return null;
                case GLS.GameState.Incomplete:
                    return GDTO.FinishStateDto.Incomplete;
                case GLS.GameState.Final:
                    return GDTO.FinishStateDto.Complete;
            }

            throw new ArgumentOutOfRangeException(nameof(value), value, null);
        }
    }
}
