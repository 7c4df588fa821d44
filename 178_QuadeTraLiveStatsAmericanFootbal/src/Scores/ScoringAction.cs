/*
 * Records one scoring action's delta with its own id and its play's id; ScoreDelta stays settable
 * so ScoreValue can replace it in place.
 */
using System;
using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Scores
{
    internal class ScoringAction : IIdentifiable<Guid>
    {
        public Guid PlayId { get; }

        public Guid Id { get; }
        public Score ScoreDelta { get; set; }

        public ScoringAction(Guid playId, Guid id, Score scoreDelta)
        {
            PlayId = playId;
            Id = id;
            ScoreDelta = scoreDelta;
        }
    }
}
