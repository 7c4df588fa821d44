/*
 * Settings for a shot report: optional player id lists for each team plus four switches for two-
 * and three-point attempts and made and missed shots, all on by default. The id lists start null.
 * Equality treats null as different from any list, even an empty one. Two lists of the same
 * length, where each element of the first appears in the second, compare equal regardless of
 * order.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.ReportingService.ReportConfiguration.Configurations
{
    [DataContract]
    public class ShotReportConfiguration : ConfigurationBase, IEquatable<ShotReportConfiguration>
    {
        [DataMember(Name = "team1PlayerIds")]
        public long[]? Team1PlayerIds { get; set; }

        [DataMember(Name = "team2PlayerIds")]
        public long[]? Team2PlayerIds { get; set; }

        [DataMember(Name = "show2Pointers")]
        public bool Show2Pointers { get; set; }

        [DataMember(Name = "show3Pointers")]
        public bool Show3Pointers { get; set; }

        [DataMember(Name = "showMade")]
        public bool ShowMade { get; set; }

        [DataMember(Name = "showMissed")]
        public bool ShowMissed { get; set; }

        public ShotReportConfiguration()
        {
            // Null here means no list was given; GetHashCode maps a null list to 0.
            Team1PlayerIds = null;
            Team2PlayerIds = null;
            Show2Pointers = true;
            Show3Pointers = true;
            ShowMade = true;
            ShowMissed = true;
        }

        public bool Equals(ShotReportConfiguration? other)
        {
            if (other is null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // The id lists are compared first, then the four switches; any mismatch ends the
            // check.
            return AreArraysEqual(Team1PlayerIds, other.Team1PlayerIds)
                   && AreArraysEqual(Team2PlayerIds, other.Team2PlayerIds)
                   && Show2Pointers == other.Show2Pointers
                   && Show3Pointers == other.Show3Pointers
                   && ShowMade == other.ShowMade
                   && ShowMissed == other.ShowMissed;
        }

        public override bool Equals(object? obj)
        {
            if (obj is null)
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            if (obj.GetType() != GetType())
            {
                return false;
            }

            return Equals((ShotReportConfiguration)obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                var hashCode = Team1PlayerIds is not null
                    ? Team1PlayerIds.GetHashCode()
                    : 0;
                // Each later field is folded in by multiplying by 397 and XORing, with a null list
                // adding 0.
                hashCode = (hashCode * 397) ^ (Team2PlayerIds is not null ? Team2PlayerIds.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ Show2Pointers.GetHashCode();
                hashCode = (hashCode * 397) ^ Show3Pointers.GetHashCode();
                hashCode = (hashCode * 397) ^ ShowMade.GetHashCode();
                hashCode = (hashCode * 397) ^ ShowMissed.GetHashCode();
                return hashCode;
            }
        }

        public static bool operator ==(ShotReportConfiguration? left, ShotReportConfiguration? right)
        {
            return Equals(left, right);
        }

        public static bool operator !=(ShotReportConfiguration? left, ShotReportConfiguration? right)
        {
            return Equals(left, right) is false;
        }

        /// <summary>
        /// Both null counts as equal, exactly one null as unequal, and different lengths as unequal
        /// before any elements are looked at. Worked: [7, 9] against [9, 7] has equal counts and an
        /// empty Except, so the lists match; [7, 9] against [7, 8] leaves 9 and fails.
        /// </summary>
        private static bool AreArraysEqual(IReadOnlyCollection<long>? one, IReadOnlyCollection<long>? two)
        {
            if (one is null && two is null)
            {
                return true;
            }

            if (one is null || two is null)
            {
                return false;
            }

            if (one.Count != two.Count)
            {
                return false;
            }

            return one.Except(two).Any() == false;
        }
    }
}
