/*
 * Event data naming the fixture whose pre-match tests an event concerns, such as
 * PreMatchTestsReset.
 */
#nullable enable

using System;

namespace QuadeTra.LiveStats.PreMatchTests;

public sealed class PreMatchTestsEventArgs : EventArgs
{
    #region Construction

    public PreMatchTestsEventArgs(string fixtureId)
    {
        FixtureId = fixtureId;
    }

    #endregion

    #region Properties

    public string FixtureId { get; }

    #endregion
}
