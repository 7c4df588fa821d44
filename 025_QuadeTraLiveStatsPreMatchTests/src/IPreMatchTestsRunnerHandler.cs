#nullable enable

using System;

namespace QuadeTra.LiveStats.PreMatchTests;

/// <summary> Handles the state of pre match tests</summary>
public interface IPreMatchTestsRunnerHandler
{
    #region Events

    /// <summary> Triggered when PreMatchTests are reset. </summary>
    event EventHandler<PreMatchTestsEventArgs>? PreMatchTestsReset;

    #endregion
}
