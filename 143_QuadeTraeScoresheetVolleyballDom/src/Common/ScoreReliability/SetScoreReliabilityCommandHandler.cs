/*
 * Handles a set-score-reliability command by creating a new ScoreReliability for the command's
 * fixture, applying the requested type to it and storing it.
 */
using QuadeTra.eScoresheet.Volleyball.Domain.Commands.Common.ScoreReliability;
using System;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Common.ScoreReliability
{
    public class SetScoreReliabilityCommandHandler : VolleyballCommandHandler<SetScoreReliabilityCommand>
    {
        public SetScoreReliabilityCommandHandler(IVolleyballRepository repository) : base(repository)
        {
        }

        protected override void Execute(SetScoreReliabilityCommand command)
        {
            // A new id on every command gives a separate aggregate per command instead of changing
            // an existing one.
            var scoreReliability = new Domain.Common.ScoreReliability.ScoreReliability(command.FixtureId, Guid.NewGuid());
            scoreReliability.SetScoreReliability(command.ScoreReliabilityType);
            Repository.Store(scoreReliability);
        }
    }
}
