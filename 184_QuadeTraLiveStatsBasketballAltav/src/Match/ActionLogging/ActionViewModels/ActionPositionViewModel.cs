using System.Runtime.Serialization;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts;

namespace QuadeTra.LiveStats.Basketball.Altavel.Hubs.Match.ActionLogging.ActionViewModels
{
    [DataContract]
    public class ActionPositionViewModel
    {
        /// <summary>
        /// X position on the floor diagram.
        /// </summary>
        [DataMember(IsRequired = true, Name = "x")]
        public int X { get; set; }

        /// <summary>
        /// Y position on the floor diagram.
        /// </summary>
        [DataMember(IsRequired = true, Name = "y")]
        public int Y { get; set; }

        /// <summary>
        /// Court area based upon the floor diagram
        /// </summary>
        [DataMember(IsRequired = true, Name = "area")]
        public CourtAreaDto Area { get; set; }

        /// <summary>
        /// Scoring points metadata
        /// </summary>
        [DataMember(IsRequired = true, Name = "scoringPoints")]
        public ScoringPointsDto ScoringPoints { get; set; }

        public ActionPositionViewModel()
        {
        }

        public ActionPositionViewModel(int x, int y, CourtAreaDto area, ScoringPointsDto scoringPoints)
        {
            X = x;
            Y = y;
            Area = area;
            ScoringPoints = scoringPoints;
        }

        /// <summary>
        /// Creates a copy of this instance.
        /// </summary>
        public ActionPositionViewModel Copy()
        {
            // A field copy; Area and ScoringPoints are assigned as they are, not deep-copied.
            return new ActionPositionViewModel
            {
                X = X,
                Y = Y,
                Area = Area,
                ScoringPoints = ScoringPoints
            };
        }

        /// <summary>
        /// Tests whether this position is different from the other one.
        /// </summary>
        /// <returns>True if the otherPossition poistion is different from this one.</returns>
        internal bool IsDifferentFrom(ActionPositionViewModel otherPossition)
        {
            // A missing position always counts as different.
            if (otherPossition == null)
                return true;

            // Differs when any one of the four fields differs; all must match to be equal.
            return X != otherPossition.X || Y != otherPossition.Y || Area != otherPossition.Area || ScoringPoints != otherPossition.ScoringPoints;
        }
    }
}
