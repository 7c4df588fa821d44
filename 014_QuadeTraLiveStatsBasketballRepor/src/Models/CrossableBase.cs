using System.Drawing;

namespace QuadeTra.LiveStats.Basketball.ReportingService.Scoresheet.Models;

/// <summary>
/// Base for a scoresheet box that can be closed off; once completed, a box that never received a
/// value is drawn crossed out.
/// </summary>
public abstract class CrossableBase
{
    /// <summary>
    ///     Indicates if the instance represents box that is crossed out.
    ///     e.g. false if there is no instance (= box is empty) even if is completed
    ///     e.g. true if there is an instance (= box has a value) and has been crossed out.
    /// </summary>
    public abstract bool IsCrossedOut { get; }

    /// <summary>
    ///     Indicates if no more value will be assigned to the instance.
    /// </summary>
    public bool IsCompleted { get; private set; }

    /// <summary>
    /// One-way: nothing shown resets IsCompleted, so a completed box stays completed.
    /// </summary>
    public void Complete() => IsCompleted = true;

    /// <summary>
    ///     Color of instance's non-<see cref="IsCrossedOut" /> data.
    ///     Default is black.
    /// </summary>
    public Color ForegroundColor { get; set; } = Color.Black;

    /// <summary>
    ///     Color of instance's <see cref="IsCrossedOut" /> data.
    ///     Default is black.
    /// </summary>
    public Color CrossStrokeColor { get; set; } = Color.Black;
}
