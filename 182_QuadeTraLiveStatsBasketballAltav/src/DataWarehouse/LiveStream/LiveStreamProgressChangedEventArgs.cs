namespace QuadeTra.LiveStats.Basketball.Altavel.DataWarehouse.LiveStream
{
	/// <inheritdoc />
	public class LiveStreamProgressChangedEventArgs
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="fixtureId">The associated fixture Id.</param>
		/// <param name="liveStreamProgress">The associated <see cref="LiveStreamProgress"/>.</param>
		public LiveStreamProgressChangedEventArgs(string fixtureId, LiveStreamProgress liveStreamProgress)
		{
			// Both values are stored as given with no null checks; a null progress reaches
			// handlers unchanged.
			FixtureId = fixtureId;
			LiveStreamProgress = liveStreamProgress;
		}

		/// <summary>
		/// The associated fixture Id.
		/// </summary>
		public string FixtureId { get; }

		/// <summary>
		/// The associated <see cref="LiveStreamProgress"/>.
		/// </summary>
		public LiveStreamProgress LiveStreamProgress { get; }
	}
}
