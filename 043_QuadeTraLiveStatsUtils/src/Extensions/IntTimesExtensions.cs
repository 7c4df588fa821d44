using System;
using System.Collections.Generic;

namespace QuadeTra.LiveStats.Utils.Extensions
{
    /// <summary>
    ///     Helper extensions to call actions and functions a set number of times.
    /// </summary>
    public static class IntTimesExtensions
    {
        /// <summary>
        ///     Invokes an action a set number of times.
        /// </summary>
        /// <param name="n">The number of times to invoke the action.</param>
        /// <param name="action">The action to invoke.</param>
        public static void Times(this int n, Action<int> action)
        {
            // Zero or a negative count invokes nothing; the index passed runs from 0 to n-1.
            for (var i = 0; i < n; i++)
            {
                action(i);
            }
        }

        /// <summary>
        ///     Iterates over a function a set number of times, returning the result.
        /// </summary>
        /// <typeparam name="T">The type of the results.</typeparam>
        /// <param name="n">The number of times to execute the function.</param>
        /// <param name="func">The function to invoke.</param>
        /// <returns>Returns an enumerable of the results of the function.</returns>
        public static IEnumerable<T> Times<T>(this int n, Func<int, T> func)
        {
            // Deferred: nothing runs until enumerated, and each enumeration calls func again.
            for (var i = 0; i < n; i++)
            {
                yield return func(i);
            }
        }
    }
}
