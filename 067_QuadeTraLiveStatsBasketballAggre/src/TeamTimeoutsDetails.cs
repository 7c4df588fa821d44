/*
 * Keeps one team's timeout tally: a calculator in the same assembly raises and lowers the used
 * counts, and the counts left are worked out from the current limits on each read. When limits are
 * off, both counts left read zero, not a real count. The limits can be replaced and the used
 * counts reset, which the calculator does when a new counting range starts.
 */
using QuadeTra.LiveStats.Basketball.DataContracts;
namespace QuadeTra.LiveStats.Basketball.Aggregators.Common
{
	public class TeamTimeoutsDetails
	{
		public TeamIdDto TeamId { get; }

		private int maxFullTimeouts;

		private int maxShortTimeouts;

		private readonly bool limitTimeouts;

		public int FullTimeoutsLeft
		{
			get
			{
				if (!limitTimeouts)
				{
					return 0;
				}
				// Nothing clamps this, so it can go negative: with a limit of 2 and 3 full
				// timeouts used, it returns -1.
				return maxFullTimeouts - FullTimeoutsUsed;
			}
		}

		public int ShortTimeoutsLeft
		{
			get
			{
				if (!limitTimeouts)
				{
					return 0;
				}
				return maxShortTimeouts - ShortTimeoutsUsed;
			}
		}

		public int FullTimeoutsUsed { get; internal set; }

		public int ShortTimeoutsUsed { get; internal set; }

		public TeamTimeoutsDetails(TeamIdDto teamId, int maxFullTimeouts, int maxShortTimeouts, bool limitTimeouts)
		{
			this.maxFullTimeouts = maxFullTimeouts;
			this.maxShortTimeouts = maxShortTimeouts;
			this.limitTimeouts = limitTimeouts;
			TeamId = teamId;
		}

		internal void SetupNewLimits(int fullTimeouts, int shortTimeouts)
		{
			maxFullTimeouts = fullTimeouts;
			maxShortTimeouts = shortTimeouts;
		}

		internal void ClearRegistered()
		{
			FullTimeoutsUsed = 0;
			ShortTimeoutsUsed = 0;
		}
	}
}
