/*
 * Holds where on the court an action happened: nullable x and y coordinates, the court area and
 * the scoring points value, each serialized under a lower-case data member name. Copy builds a
 * separate instance from the same four values, and IsDifferentFrom compares all four to detect a
 * changed position.
 */
using System.Runtime.Serialization;

using QuadeTra.LiveStats.Basketball.DataContracts;

namespace QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Common
{
    [DataContract]
    public class ActionPositionModel
    {
        [DataMember(IsRequired = true, Name = "x")]
        public float? X { get; set; }

        [DataMember(IsRequired = true, Name = "y")]
        public float? Y { get; set; }

        [DataMember(IsRequired = true, Name = "area")]
        public CourtAreaDto Area { get; set; }

        [DataMember(IsRequired = true, Name = "scoringPoints")]
        public ScoringPointsDto ScoringPoints { get; set; }

        public ActionPositionModel()
        {
        }

        public ActionPositionModel(float? x, float? y, CourtAreaDto area, ScoringPointsDto scoringPoints)
        {
            X = x;
            Y = y;
            Area = area;
            ScoringPoints = scoringPoints;
        }

        /// <summary>
        /// X and Y are nullable floats, so changing them on the copy leaves this instance
        /// unchanged.
        /// </summary>
        public ActionPositionModel Copy()
        {
            return new ActionPositionModel()
            {
                X = X,
                Y = Y,
                Area = Area,
                ScoringPoints = ScoringPoints
            };
        }

        /// <summary>
        /// A null other position counts as different. X and Y are compared with Nullable Equals, so
        /// two missing coordinates match, while a missing coordinate and a set one differ.
        /// </summary>
        public bool IsDifferentFrom(ActionPositionModel? otherPosition)
        {
            if (otherPosition == null)
                return true;

            return !(
                otherPosition.X.Equals(X)
                && otherPosition.Y.Equals(Y)
                && otherPosition.Area == Area
                && otherPosition.ScoringPoints == ScoringPoints
            );
        }
    }
}
