/*
 * Tracks one team's timeout counts against maxima that can be changed. Remaining counts are
 * computed when read: with limits off both report 0; otherwise full timeouts left subtract both
 * used and erased ones, while short timeouts left subtract only used ones. For example, a maximum
 * of 5 with 2 used and 1 erased leaves 2. SetupNewLimits changes the maxima without touching the
 * counts, and ClearRegistered resets the counts.
 */
using QuadeTra.LiveStats.Basketball.DataContracts;

namespace QuadeTra.LiveStats.Basketball.Aggregators.Common.Timeouts;

public class TeamTimeoutsDetails
{
    private int _maxFullTimeouts;
    private int _maxShortTimeouts;
    private bool _limitTimeouts;

    private TeamIdDto TeamId { get; }

    public int FullTimeoutsLeft => !_limitTimeouts ? 0 : _maxFullTimeouts - FullTimeoutsUsed - FullTimeoutsErased;
    public int ShortTimeoutsLeft => !_limitTimeouts ? 0 : _maxShortTimeouts - ShortTimeoutsUsed;
    public int FullTimeoutsUsed { get; internal set; }
    public int FullTimeoutsErased { get; internal set; }
    public int ShortTimeoutsUsed { get; internal set; }

    public TeamTimeoutsDetails(TeamIdDto teamId, int maxFullTimeouts, int maxShortTimeouts, bool limitTimeouts)
    {
        _maxFullTimeouts = maxFullTimeouts;
        _maxShortTimeouts = maxShortTimeouts;
        _limitTimeouts = limitTimeouts;
        TeamId = teamId;
    }

    internal void SetupNewLimits(int fullTimeouts, int shortTimeouts, bool limitTimeouts)
    {
        _maxFullTimeouts = fullTimeouts;
        _maxShortTimeouts = shortTimeouts;
        _limitTimeouts = limitTimeouts;
    }

    internal void ClearRegistered()
    {
        FullTimeoutsUsed = 0;
        FullTimeoutsErased = 0;
        ShortTimeoutsUsed = 0;
    }
}
