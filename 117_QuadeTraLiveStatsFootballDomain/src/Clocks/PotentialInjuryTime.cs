/*
 * Pairs a proposed injury time with the game time it refers to and a UTC timestamp. Equality uses
 * only InjuryTime and GameTime, so two values that differ only in ActualTimeUtc are equal. The
 * parameterless constructor leaves every property at its default.
 */
using System;
using System.Collections.Generic;
using QuadeTra.LiveStats.Domain;

#nullable disable
namespace QuadeTra.LiveStats.Football.Domain.Clocks
{
    internal class PotentialInjuryTime :
        ValueObjectBase
    {
        public TimeSpan InjuryTime { get; }
        public DateTime ActualTimeUtc { get; }
        public GameTime GameTime { get; }

        public PotentialInjuryTime() { }

        public PotentialInjuryTime(TimeSpan injuryTime, GameTime gameTime, DateTime actualTimeUtc)
        {
            InjuryTime = injuryTime;
            GameTime = gameTime;
            ActualTimeUtc = actualTimeUtc;
        }

        protected override IEnumerable<object> GetEqualityComponents()
        {
            yield return InjuryTime;
            yield return GameTime;
        }
    }
}
