/*
 * Base for every logged game action. It holds the identity, action type, clock and period
 * placement shared by the subclasses, plus a mutable list of flags. Subclasses pass their fixed
 * ActionType through the longer constructor. They override IsWorkflowFinished when an action needs
 * more input before it is complete. UpdateUserFlag marks or unmarks an action and leaves other
 * flag types untouched.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.IceHockey.Domain.Shared;
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Enums;
using QuadeTra.LiveStats.IceHockey.SharedAggregators.ActionLogs.Actions.Interfaces;

namespace QuadeTra.LiveStats.IceHockey.SharedAggregators.ActionLogs.Actions
{
    public abstract class GameAction : IFlaggableGameAction
    {
        protected GameAction(Guid id, ActionType type, TimeSpan gameClock, int actionNumber)
        {
            Id = id;
            Type = type;
            GameClock = gameClock;
            Flags = new List<Flag>();
            ActionNumber = actionNumber;
        }

        /// <summary>
        /// Chains to the shorter constructor first, so Flags exists before the period fields are
        /// assigned. PeriodId stays null only when the shorter constructor is used alone.
        /// </summary>
        protected GameAction(Guid id, ActionType type, Guid periodId, TimeSpan gameClock, int periodSequenceNumber, int periodNumber, PeriodType periodType, int actionNumber): this(id, type, gameClock, actionNumber)
        {
            PeriodId = periodId;
            PeriodSequenceNumber = periodSequenceNumber;
            PeriodNumber = periodNumber;
            PeriodType = periodType;
        }

        public Guid Id { get; }

        public ActionType Type { get; }

        public Guid? PeriodId { get; set; }

        public int PeriodSequenceNumber { get; set; }

        public int PeriodNumber { get; set; }

        public PeriodType PeriodType { get; set; }

        public List<Flag> Flags { get; set; }

        public TimeSpan GameClock { get; set; }

        public TimeSpan GameClockElapsed { get; set; }

        public int ActionNumber { get; }

        public int OrderNumber { get; set; }

        public DateTime? PeriodStart { get; set; }

        public DateTime? GameStart { get; set; }

        /// <summary>
        /// Defaults to true, so an action type with no required follow-up input is complete as soon
        /// as it is created.
        /// </summary>
        public virtual bool IsWorkflowFinished => true;

        /// <summary>
        /// Adding is idempotent: a user flag is appended only when none exists yet. Removing
        /// deletes only the first user flag found, and does nothing if the list has none.
        /// </summary>
        public void UpdateUserFlag(bool isFlagged)
        {
            if (isFlagged)
            {
                if (Flags.All(x => x.FlagType != FlagType.UserFlag))
                {
                    Flags.Add(new Flag { FlagType = FlagType.UserFlag, Message = "This action was flagged by the user" });
                }
            }
            else
            {
                var userFlag = Flags.FirstOrDefault(x => x.FlagType == FlagType.UserFlag);
                if (userFlag != null)
                {
                    Flags.Remove(userFlag);
                }
            }
        }
    }
}
