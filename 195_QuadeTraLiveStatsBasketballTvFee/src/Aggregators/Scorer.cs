/*
 * Keeps a running score from shots keyed by action domain id, and each change rebuilds
 * CurrentScore as the sum of the points of succeeded shots. For example, a made 2 and a missed 3
 * give 2, and editing the 3 to succeeded gives 5.
 */
using System.Collections.Generic;
using System.Linq;

namespace QuadeTra.LiveStats.Basketball.TvFeed.Aggregators
{
	internal class Scorer
	{
		private readonly Dictionary<int, Goal> domainIdToGoals = new Dictionary<int, Goal>();

		public int CurrentScore { get; private set; }

		public void Reset()
		{
			domainIdToGoals.Clear();
			CurrentScore = 0;
		}

		/// <summary>
		/// Replaces any earlier shot with the same id, so a resent action is not counted twice.
		/// </summary>
		public void AddOrEditShot(int actionDomainId, int points, bool succeeded)
		{
			domainIdToGoals.Remove(actionDomainId);
			domainIdToGoals.Add(actionDomainId, new Goal { Points = points, Succeeded = succeeded });
			Recalculate();
		}

		/// <summary>
		/// An unknown id is ignored, since there are no points to attach the new outcome to.
		/// </summary>
		public void EditShot(int actionDomainId, bool succeeded)
		{
			if (domainIdToGoals.TryGetValue(actionDomainId, out Goal goal))
			{
				goal.Succeeded = succeeded;
				Recalculate();
			}
		}

		public void RemoveShot(int actionDomainId)
		{
			if (domainIdToGoals.Remove(actionDomainId))
			{
				Recalculate();
			}
		}

		private void Recalculate()
		{
			CurrentScore = domainIdToGoals.Values.Sum(v => v.PointsIfSucceeded);
		}

		private class Goal
		{
			public int Points { get; set; }
			public int PointsIfSucceeded => Succeeded ? Points : 0;
			public bool Succeeded { get; set; }
		}
	}
}
