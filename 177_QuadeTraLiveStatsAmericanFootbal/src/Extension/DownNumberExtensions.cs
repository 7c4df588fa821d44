/*
 * Advances a down number by one step, throwing once there is no next down to move to.
 */
using System;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;

namespace QuadeTra.LiveStats.AmericanFootball.Domain.Shared.Extension
{
    public static class DownNumberExtensions 
    {
        /// <summary>
        /// Only first to third advance; Fourth or any other value throws NotSupportedException, so
        /// resetting to a first down is the caller's job.
        /// </summary>
        public static DownNumber IncrementDownNumber(this DownNumber downNumber)
        {
            return downNumber switch
            {
                DownNumber.First => DownNumber.Second,
                DownNumber.Second => DownNumber.Third,
                DownNumber.Third => DownNumber.Fourth,
                _ => throw new NotSupportedException("Not possible to increment down with number: " + downNumber)
            };
        }
    }
}
