/*
 * Base class for entries in the action log. It holds an integer id and a list of flag messages
 * kept free of duplicates; subclasses supply the game time and workflow state. Flags can be added
 * one at a time or in bulk and removed by flag type, and the bulk methods return only the messages
 * actually added or removed. A subclass builds its model by creating the concrete model object and
 * passing it to the protected ToModel, which copies the shared fields.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Football.Hubs.Games.Flagging;
using QuadeTra.LiveStats.Football.Hubs.Games.Models.Clocks;
using QuadeTra.LiveStats.Football.Hubs.Games.Models.Containers;

namespace QuadeTra.LiveStats.Football.Hubs.Games.ActionLogging.Containers
{
    [DebuggerDisplay("ID={Id}, IsEmpty={IsEmpty}")]
    public abstract class ActionContainer : IIdentifiable<int>
    {
        /// <summary>
        /// Duplicates are judged by FlagMessage equality through List.Contains, so two equal
        /// messages are never stored twice.
        /// </summary>
        private readonly List<FlagMessage> _flags = new List<FlagMessage>();

        public int Id { get; set; }
        public virtual bool IsEmpty { get; } = false;
        public IReadOnlyList<FlagMessage> Flags => _flags;
        public abstract GameTime GameTime { get; }
        public abstract bool IsWorkflowFinished { get; }

        public virtual bool IsDataComplete()
        {
            return true;
        }

        private bool ContainsFlag(FlagMessage flag)
        {
            return _flags.Contains(flag);
        }

        public bool AddFlag(FlagMessage flag)
        {
            if (ContainsFlag(flag)) {
                return false;
            }

            _flags.Add(flag);
            return true;
        }

        /// <summary>
        /// AddFlag is used as the Where predicate, so it runs once per message, and ToArray forces
        /// every message to be processed. Passing [A, A] stores A once and returns [A].
        /// </summary>
        public FlagMessage[] AddFlag(IEnumerable<FlagMessage> flagMessages)
        {
            return flagMessages.Where(AddFlag).ToArray();
        }

        public FlagMessage[] RemoveFlag(ActionContainerFlag flagType)
        {
            // The matches are copied with ToArray before removal starts, so _flags is never
            // changed while it is being enumerated.
            return RemoveFlag(_flags.Where(f => f.Flag == flagType).ToArray());
        }

        public bool HasFlag(ActionContainerFlag flagType)
        {
            return _flags.Any(x => x.Flag == flagType);
        }

        public FlagMessage[] RemoveFlags(params ActionContainerFlag[] flagTypes)
        {
            return RemoveFlag(_flags.Where(f => flagTypes.Contains(f.Flag)).ToArray());
        }

        public void AddUserFlag()
        {
            AddFlag(new FlagMessage(ActionContainerFlag.User));
        }

        public void RemoveUserFlag()
        {
            RemoveFlag(ActionContainerFlag.User);
        }

        private bool RemoveFlag(FlagMessage flag)
        {
            // RemoveAll drops every equal entry and returns true if at least one was removed.
            return _flags.RemoveAll(f => f.Equals(flag)) > 0;
        }

        private FlagMessage[] RemoveFlag(IEnumerable<FlagMessage> flagMessages)
        {
            return flagMessages.Where(RemoveFlag).ToArray();
        }

        protected void ToModel(Models.Containers.ActionContainer model)
        {
            model.Id = Id;
            // The flags are copied into a new array, so later flag changes on this container do
            // not alter the model.
            model.Flags = _flags.ToArray();
            model.GameTime = GameTime;
            model.IsWorkflowFinished = IsWorkflowFinished;
        }

        public abstract Models.Containers.ActionContainer ToModel();
    }
}
