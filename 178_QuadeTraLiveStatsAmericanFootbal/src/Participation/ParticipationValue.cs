/*
 * Keeps one array of longs per team for a fixture, replaced whole by SetParticipatedPlayers and
 * read back by GetParticipatedPlayers; both arrays are emptied at construction and again when
 * rebootstrapping starts.
 */
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;
using QuadeTra.LiveStats.Aggregation;
using System;

namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Participation
{
    public class ParticipationValue : AggregatedValueBase
    {
        private long[] _teamTwoParticipatedPlayers = Array.Empty<long>();
        private long[] _teamOneParticipatedPlayers = Array.Empty<long>();

        public ParticipationValue(string fixtureId)
        {
            FixtureId = fixtureId;

            Initialize();
        }

        private void Initialize()
        {
            _teamOneParticipatedPlayers = Array.Empty<long>();
            _teamTwoParticipatedPlayers = Array.Empty<long>();
        }

        public override void StartRebootstrapping()
        {
            // The base step runs first, then both arrays are reset to empty.
            base.StartRebootstrapping();

            Initialize();
        }

        public void SetParticipatedPlayers(TeamId teamId, long[] participatedPlayers)
        {
            switch (teamId)
            {
                case TeamId.TeamOne:
                    // The caller's array is stored by reference with no copy or null check, so
                    // later changes to it, or a null, show up in GetParticipatedPlayers.
                    _teamOneParticipatedPlayers = participatedPlayers;
                    break;
                case TeamId.TeamTwo:
                    _teamTwoParticipatedPlayers = participatedPlayers;
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(teamId), teamId, null);
            }
        }

        public long[] GetParticipatedPlayers(TeamId teamId)
        {
            switch (teamId)
            {
                case TeamId.TeamOne:
                    // Returns the stored array itself, not a copy.
                    return _teamOneParticipatedPlayers;
                case TeamId.TeamTwo:
                    return _teamTwoParticipatedPlayers;
                default:
                    throw new ArgumentOutOfRangeException(nameof(teamId), teamId, null);
            }
        }
    }
}
