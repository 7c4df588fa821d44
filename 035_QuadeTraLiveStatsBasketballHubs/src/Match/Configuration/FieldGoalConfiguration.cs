/*
 * Holds field-goal subtype choices as arrays of arrays for paint, outside-paint and three-point
 * shots, plus a separate paint set for editing and a flat quick-shot list.
 */
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels.Shots;

namespace QuadeTra.LiveStats.Basketball.Hubs.Match.Configuration;

public class FieldGoalConfiguration
{
    public FieldGoalSubtype[][] InsideThePaint { get; set; }
    public FieldGoalSubtype[][] InsideThePaintForEdit { get; set; }
    public FieldGoalSubtype[][] OutsideThePaint { get; set; }
    public FieldGoalSubtype[][] ThreePoints { get; set; }
    public FieldGoalSubtype[] QuickShot { get; set; }
}
