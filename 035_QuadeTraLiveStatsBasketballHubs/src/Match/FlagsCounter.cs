/*
 * Counts game-action flags across a set of action containers, either all of them or only those
 * whose type is one of the given flag types.
 */
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ContainerViewModels;
using System.Linq;
using static QuadeTra.LiveStats.Core.InNotInExtensions;

namespace QuadeTra.LiveStats.Basketball.Hubs.Match
{
    public static class FlagsCounter
    {
        /// <summary>
        /// Flattens the flags of every container and counts them. A null array makes the LINQ call
        /// throw.
        /// </summary>
        public static int GetTotalFlagCount(ActionContainerViewModel[] containers)
        {
            return containers.SelectMany(c => c.Flags).Count();
        }

        /// <summary>
        /// Same as the total count, but keeps only the flags whose Type appears among the params
        /// values.
        /// </summary>
        public static int GetFlagCount(ActionContainerViewModel[] containers, params GameActionFlagDto[] flags)
        {
            return containers.SelectMany(c => c.Flags).Count(c => c.Type.In(flags));
        }
    }
}
