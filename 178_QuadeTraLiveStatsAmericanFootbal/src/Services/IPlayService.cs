/*
 * Reads the plays of a fixture, all of them or those of one drive, and single plays by id, by the
 * play before or after a given one, or the last, through Try methods that pass the play out.
 */
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs;
using System;
using System.Collections.Generic;

namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Services
{
    public interface IPlayService
    {
        IEnumerable<Play> GetPlays(string fixtureId);
        IEnumerable<Play> GetDrivePlays(string fixtureId, Guid driveId);
        bool TryGetPlay(string fixtureId, Guid playId, out Play play);
        bool TryGetNextPlay(string fixtureId, Guid playId, out Play nextPlay);
        bool TryGetPreviousPlay(string fixtureId, Guid playId, out Play previousPlay);
        bool TryGetLastPlay(string fixtureId, out Play lastPlay);
    }
}
