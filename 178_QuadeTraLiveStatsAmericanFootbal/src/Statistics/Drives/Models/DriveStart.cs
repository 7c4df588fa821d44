/*
 * Plain holder for where, when, in which period and how a team gained the ball at a drive's start.
 */
using System;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;

namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Statistics.Drives.Models
{
    public class DriveStart
    {
        public YardLine Spot { get; set; }

        public TimeSpan Time { get; set; }

        public DriveObtained HowObtained { get; set; }

        public Period Period { get; set; }
    }
}
