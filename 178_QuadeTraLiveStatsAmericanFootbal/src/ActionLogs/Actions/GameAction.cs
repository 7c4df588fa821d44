using System;
using System.Collections.Generic;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;
using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs.Actions
{
    public abstract class GameAction : IIdentifiable<Guid>
    {
        public Guid Id { get; set; }

        public abstract ActionType Type { get; }

        /// <summary>
        /// For non-play game actions, this will be null
        /// </summary>
        public Guid? DriveId { get; }

        /// <summary>
        /// The time remaining on the game clock after the action is successfully applied/completed. 
        /// </summary>
        public TimeSpan GameClock { get; set; }

        public Period Period { get; set; }

        public List<string> Flags { get; set; }

        protected GameAction(Guid id, Guid? driveId)
        {
            Id = id;
            DriveId = driveId;

            Flags = new List<string>();
        }

        /// <summary>
        /// Base actions involve no players, so the default is an empty sequence rather than null.
        /// </summary>
        public virtual IEnumerable<long> GetPlayerIds(TeamId teamId)
        {
            return Array.Empty<long>();
        }

        /// <summary>
        /// Returns true only when the flag list actually changed, so callers can skip work when it
        /// is already in the requested state.
        /// </summary>
        public bool TryUpdateFlag(string flag, bool shouldHaveFlag)
        {
            if (shouldHaveFlag == Flags.Contains(flag))
            {
                // the flag is already in the expected state
                return false;
            }

            if (shouldHaveFlag)
            {
                Flags.Add(flag);
            }
            else
            {
                // List.Remove drops only the first match; Add never creates duplicates here
                // because a flag already present is returned early.
                Flags.Remove(flag);
            }

            return true;
        }
    }
}
