/*
 * Reads the drives of a fixture, all at once or one at a time by id, by the drive before or after
 * a given one, or the last, through Try methods that pass the drive out.
 */
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs;
using System;
using System.Collections.Generic;

namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Services
{
    public interface IDriveService
    {
        IEnumerable<Drive> GetDrives(string fixtureId);
        bool TryGetDrive(string fixtureId, Guid driveId, out Drive drive);
        bool TryGetPreviousDrive(string fixtureId, Guid driveId, out Drive drive);
        bool TryGetNextDrive(string fixtureId, Guid driveId, out Drive drive);
        bool TryGetLastDrive(string fixtureId, out Drive drive);
    }
}
