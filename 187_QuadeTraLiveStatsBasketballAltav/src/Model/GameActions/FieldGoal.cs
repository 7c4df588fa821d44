using QuadeTra.LiveStats.Basketball.Altavel.Aggregators.Common;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts;
using QuadeTra.LiveStats.Basketball.Altavel.PlayByPlay.Properties;
using System.Collections.Generic;

namespace QuadeTra.LiveStats.Basketball.Altavel.PlayByPlay.Model.GameActions
{
    /// <summary>
    /// Class representing a field goal in the PlayByPlay object graph
    /// </summary>
    public sealed class FieldGoal : Shot
    {
        /// <summary>
        /// Whether this shot was made inside the paint
        /// </summary>
        private bool inThePaint;
        /// <summary>
        /// Type of this shot
        /// </summary>
        private FieldGoalType goalType;

        /// <summary>
        /// Type of this shot
        /// </summary>
        public FieldGoalType GoalType
        {
            get => goalType;
            internal set
            {
                // The setter keeps the rule that a three-point shot is never in the paint.
                goalType = value;

                // If this is a 3-point shot, it cannot be in the paint
                if (goalType == FieldGoalType.ThreePoints)
                {
                    // Cleared here as well as refused in InThePaint, so changing the type later
                    // cannot leave a stale paint flag.
                    inThePaint = false;
                }
            }
        }

        /// <summary>
        /// Subtype of this shot
        /// </summary>
        public FieldGoalSubtype GoalSubtype { get; internal set; }

        /// <summary>
        /// Number of points made by this field goal
        /// </summary>
        public override int MadePoints
        {
            get
            {
                // A missed shot scores nothing, whatever its type.
                if (!Succeeded)
                {
                    return 0;
                }

                // Any type other than TwoPoints counts as three points.
                return GoalType == FieldGoalType.TwoPoints ? 2 : 3;
            }
        }

        /// <summary>
        /// Whether this shot was made inside the paint
        /// </summary>
        public bool InThePaint
        {
            get => inThePaint;
            internal set
            {
                // Only 2-point shots can be inside the paint
                if (GoalType == FieldGoalType.TwoPoints)
                {
                    inThePaint = value;
                }
            }
        }

        /// <summary>
        /// Whether fast break initiated the shot
        /// </summary>
        public bool IsFastBreak { get; internal set; }

        /// <summary>
        /// Whether this shot was blocked
        /// </summary>
        public bool IsBlocked { get; internal set; }

        public FieldGoal(int id, GameTime time, TeamIdDto teamId, bool succeeded, FieldGoalType goalType)
            : base(id, succeeded)
        {
            // GoalType is set last, through its setter, so its rule about the paint flag is
            // applied.
            Time = time;
            TeamId = teamId;
            GoalType = goalType;
        }

        public override string GetDisplayString()
        {
            // Subtypes without a case below leave this empty.
            string subtypeText = string.Empty;
            
            // Set field goal subtype text
            switch (GoalSubtype)
            {
                case FieldGoalSubtype.AlleyOop:
                {
                    subtypeText = Resources.FieldGoalTypeAlleyOop;
                    break;
                }
                case FieldGoalSubtype.Dunk:
                {
                    subtypeText = Resources.FieldGoalTypeDunk;
                    break;
                }
                case FieldGoalSubtype.Fadeaway:
                {
                    subtypeText = Resources.FieldGoalTypeFadeaway;
                    break;
                }
                case FieldGoalSubtype.JumpShot:
                {
                    subtypeText = Resources.JumpShot;
                    break;
                }
                case FieldGoalSubtype.Layup:
                {
                    subtypeText = Resources.FieldGoalTypeLayup;
                    break;
                }
                case FieldGoalSubtype.TipIn:
                {
                    subtypeText = Resources.FieldGoalTypeTipIn;
                    break;
                }
            }
            
            // Create additional info list for the description
            var additionalInfo = new List<string>();

            if (IsFastBreak)
            {
                additionalInfo.Add(Resources.FieldGoalDescriptorFastBreak);
            }

            if (PointsFromTurnover)
            {
                additionalInfo.Add(Resources.FieldGoalDescriptorFromTurnover);
            }

            if (SecondChancePoints)
            {
                additionalInfo.Add(Resources.FieldGoalDescriptorSecondChance);
            }

            // Descriptors are joined with spaces; with none, the result keeps doubled spaces
            // around the empty part.
            string additionalDescription = string.Join(" ", additionalInfo);

            // Get shot type
            string typeString = GoalType == FieldGoalType.TwoPoints ? Resources.TwoPointsShot : Resources.ThreePointsShot;

            // Get in the paint info
            string inThePaintString = inThePaint ? Resources.InThePaint : Resources.OutsideThePaint;

            // Get made/miss
            string resultString = Succeeded ? Resources.Made : IsBlocked ? Resources.FieldGoalResultBlocked : Resources.Missed;

            return $"{typeString} {additionalDescription} {inThePaintString}, {subtypeText} {resultString}";
        }

        public override string GetShortDisplayString()
        {
            // Short codes follow the made or attempted pattern, e.g. 2PM for a made two and 3PA
            // for a missed three.
            if (GoalType == FieldGoalType.TwoPoints)
            {
                return Succeeded ? Resources.FieldGoal2PM : Resources.FieldGoal2PA;
            }

            return Succeeded ? Resources.FieldGoal3PM : Resources.FieldGoal3PA;
        }
    }
}
