/*
 * Score is an immutable pair of team goal counts with value equality. ChangeScore never mutates
 * the instance: it returns a new Score, or the same instance when there is nothing to change. Both
 * scores are required in the serialized form, and their setters are private, so only the
 * constructors and deserialization assign them. Equals, GetHashCode and the operators all compare
 * the two counts.
 */
using JetBrains.Annotations;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Domain;

namespace QuadeTra.LiveStats.Football.Hubs.Games.Models
{
    [DataContract]
    public sealed class Score : IEquatable<Score>
    {
        [DataMember(Name = "team1Score", IsRequired = true)]
        public int Team1Score { [UsedImplicitly]get; private set; }

        [DataMember(Name = "team2Score", IsRequired = true)]
        public int Team2Score { [UsedImplicitly]get; private set; }

        /// <summary>
        /// Used for deserialization; leaves both scores at 0 until they are assigned.
        /// </summary>
        [UsedImplicitly]
        public Score() { }
        
        public Score(int teamOneScore, int teamTwoScore)
        {
            Team1Score = teamOneScore;
            Team2Score = teamTwoScore;
        }

        internal Score ChangeScore(int teamOneScoreDelta, int teamTwoScoreDelta)
        {
            // No clamping is applied, so negative deltas can take a score below zero. For example,
            // Score(2,1).ChangeScore(1,0) returns Score(3,1) and leaves the original Score(2,1) as
            // it was.
            return new Score(Team1Score + teamOneScoreDelta, Team2Score + teamTwoScoreDelta);
        }

        internal Score ChangeScore(TeamId team, int scoreDelta)
        {
            // Routes the delta to one side. TeamId.None returns this unchanged, and any value
            // outside the three known cases throws ArgumentOutOfRangeException.
            return team switch
            {
                TeamId.TeamOne => ChangeScore(scoreDelta, 0),
                TeamId.TeamTwo => ChangeScore(0, scoreDelta),
                TeamId.None => this,
                _ => throw new ArgumentOutOfRangeException(nameof(team), team, $"Unexpected {nameof(TeamId)} value: {team}.")
            };
        }

        public bool Equals(Score other)
        {
            if (ReferenceEquals(other, null)) return false;
            if (ReferenceEquals(this, other)) return true;
            return Team1Score == other.Team1Score && Team2Score == other.Team2Score;
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // Requires the exact runtime type before the typed comparison; a null or a different
            // type gives false.
            return obj.GetType() == GetType() && Equals((Score) obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Team1Score is weighted so that swapped scores hash differently: Score(1,0)
                // hashes to 397, while Score(0,1) hashes to 1.
                return (Team1Score * 397) ^ Team2Score;
            }
        }

        public static bool operator ==(Score left, Score right)
        {
            // If left is null, the result is true only when right is also null; otherwise Equals
            // decides.
            return left?.Equals(right) ?? ReferenceEquals(right, null);
        }

        public static bool operator !=(Score left, Score right)
        {
            return !(left == right);
        }
    }
}
