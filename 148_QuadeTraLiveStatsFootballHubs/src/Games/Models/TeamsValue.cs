/*
 * An immutable generic pair with one value per team, set only through the constructor;
 * TeamsAttackDirection specializes it for AttackDirection.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Hubs.Games.Models
{
    [DataContract]
    public class TeamsValue<T>
    {
        public TeamsValue(T teamOne, T teamTwo)
        {
            TeamOne = teamOne;
            TeamTwo = teamTwo;
        }

        [DataMember(Name = "teamOne")]
        public T TeamOne { get; }

        [DataMember(Name = "teamTwo")]
        public T TeamTwo { get; }
    }
}
