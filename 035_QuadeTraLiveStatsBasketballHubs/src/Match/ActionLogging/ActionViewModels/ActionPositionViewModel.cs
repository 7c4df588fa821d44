/*
 * Holds the court location of a logged action, with optional X/Y coordinates plus a required court
 * area and scoring-points value, all serialized under short lowercase names. Callers can duplicate
 * a position with Copy and detect an edit with IsDifferentFrom, which checks all four members.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Basketball.Aggregators.Common;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels.Substitution;

namespace QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels
{
    [DataContract]
    public sealed class ActionPositionViewModel
    {
        [DataMember(IsRequired = false, Name = "x")]
        public float? X { get; set; }

        [DataMember(IsRequired = false, Name = "y")]
        public float? Y { get; set; }

        [DataMember(IsRequired = true, Name = "area")]
        public CourtAreaDto Area { get; set; }

        [DataMember(IsRequired = true, Name = "scoringPoints")]
        public ScoringPointsDto ScoringPoints { get; set; }

        public ActionPositionViewModel()
        {
        }

        public ActionPositionViewModel(float? x, float? y, CourtAreaDto area, ScoringPointsDto scoringPoints)
        {
            X = x;
            Y = y;
            Area = area;
            ScoringPoints = scoringPoints;
        }

        /// <summary>
        /// Builds a new instance with the same four property values, so later assignments on the
        /// copy do not change this instance's properties.
        /// </summary>
        public ActionPositionViewModel Copy()
        {
            return new ActionPositionViewModel
            {
                X = X,
                Y = Y,
                Area = Area,
                ScoringPoints = ScoringPoints
            };
        }

        /// <summary>
        /// Returns true on the first differing member, checked in the order X, Y, Area,
        /// ScoringPoints, and treats a null argument as different; false means all four matched.
        /// </summary>
        internal bool IsDifferentFrom(ActionPositionViewModel otherPosition)
        {
            if (otherPosition == null)
            {
                return true;
            }
            // The nullable coordinates go through DecimalPointHelpers.AreEqual with 0.0001 rather
            // than plain !=, unlike Area and ScoringPoints below.
            if (!DecimalPointHelpers.AreEqual(X, otherPosition.X, 0.0001))
            {
                return true;
            }

            if (!DecimalPointHelpers.AreEqual(Y, otherPosition.Y, 0.0001))
            {
                return true;
            }

            if (Area != otherPosition.Area)
            {
                return true;
            }
            
            if (ScoringPoints != otherPosition.ScoringPoints)
            {
                return true;
            }

            return false;
        }
    }
}
