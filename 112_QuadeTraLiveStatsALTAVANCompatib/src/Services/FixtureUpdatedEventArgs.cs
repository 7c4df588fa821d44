/*
 * Event data carrying the identifier of a fixture that was updated.
 */
using System;

namespace QuadeTra.LiveStats.ALTAVAN.Compatibility.Services {
  public class FixtureUpdatedEventArgs : EventArgs {
    public string FixtureId { get; }

    public FixtureUpdatedEventArgs(string fixtureId) {
      this.FixtureId = fixtureId;
    }
  }
}
