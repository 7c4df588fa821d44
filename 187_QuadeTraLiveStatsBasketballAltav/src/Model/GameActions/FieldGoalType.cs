/*
 * Separates two-point from three-point field goals; TwoPoints comes first, so it is the default.
 */
namespace QuadeTra.LiveStats.Basketball.Altavel.PlayByPlay.Model.GameActions
{
    public enum FieldGoalType
    {
        TwoPoints,
        ThreePoints
    }
}
