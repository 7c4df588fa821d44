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
            // Any unmatched state, including Completed with an unknown finish type, falls through
            // to InProgress.
            switch (value)
            {
                case GDTO.MatchStateDto.NotStarted:
                    return GLS.GameState.NotStarted;
                case GDTO.MatchStateDto.PreGame:
                    return GLS.GameState.PreGame;
                case GDTO.MatchStateDto.InGame:
                    return GLS.GameState.InGame;
                case GDTO.MatchStateDto.Cancelled:
                    return GLS.GameState.Cancelled;
                case GDTO.MatchStateDto.Finished:
                    return GLS.GameState.Finished;
                case GDTO.MatchStateDto.Completed:
                    switch (type)
                    {
                        // A finalised game with no finish type is treated as complete.
                        case null:
                        case GDTO.FinishStateDto.Regular:
                            return GLS.GameState.Completed;
                        case GDTO.FinishStateDto.Early:
                            return GLS.GameState.EndedEarly;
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
            // Completed and EndedEarly both map to Completed; the distinction travels separately
            // through ToGameFileFinishType.
            switch (value)
            {
                case GLS.GameState.NotStarted:
                case GLS.GameState.Setup:
                    return GDTO.MatchStateDto.NotStarted;
                case GLS.GameState.PreGame:
                    return GDTO.MatchStateDto.PreGame;
                case GLS.GameState.InProgress:
                case GLS.GameState.InGame:
                    return GDTO.MatchStateDto.InGame;
                case GLS.GameState.Cancelled:
                    return GDTO.MatchStateDto.Cancelled;
                case GLS.GameState.Finished:
                    return GDTO.MatchStateDto.Finished;
                case GLS.GameState.Completed:
                case GLS.GameState.EndedEarly:
                    return GDTO.MatchStateDto.Completed;
            }

            // States not listed above throw instead of being mapped.
            throw new ArgumentOutOfRangeException(nameof(value), value, null);
        }

        /// <summary>
        /// Mapping between LocalGame enum state to DataContract finish type
        /// </summary>
        public static GDTO.FinishStateDto? ToGameFileFinishType(this GLS.GameState value)
        {
            // Only completed states carry a finish type (the local game keeps none beside Finished); all the others give null.
            switch (value)
            {
                case GLS.GameState.NotStarted:
                case GLS.GameState.Setup:
                case GLS.GameState.PreGame:
                case GLS.GameState.InProgress:
                case GLS.GameState.InGame:
                case GLS.GameState.Cancelled:
                case GLS.GameState.Finished:
                    return null;
                case GLS.GameState.EndedEarly:
                    return GDTO.FinishStateDto.Early;
                case GLS.GameState.Completed:
                    return GDTO.FinishStateDto.Regular;
            }

            throw new ArgumentOutOfRangeException(nameof(value), value, null);
        }
    }
}
