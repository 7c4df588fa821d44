/*
 * Filter for a play-by-play listing with eight on/off switches, one per kind of game event. Every
 * switch starts on, so a default instance keeps all events. Equality compares all eight switches,
 * and the hash folds them together from the same values, so instances that are equal always hash
 * alike. GameBookConfiguration nests one of these and compares it through this Equals.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.ReportingService.ReportConfiguration.Configurations
{
    [DataContract]
    public class PlayByPlayConfiguration : ConfigurationBase, IEquatable<PlayByPlayConfiguration>
    {
        [DataMember(Name = "includeMadeFreeThrows")]
        public bool IncludeMadeFreeThrows { get; set; }

        [DataMember(Name = "includeMissedFreeThrows")]
        public bool IncludeMissedFreeThrows { get; set; }

        [DataMember(Name = "includeMadeFieldGoals")]
        public bool IncludeMadeFieldGoals { get; set; }

        [DataMember(Name = "includeMissedFieldGoals")]
        public bool IncludeMissedFieldGoals { get; set; }

        [DataMember(Name = "includeSubstitutions")]
        public bool IncludeSubstitutions { get; set; }

        [DataMember(Name = "includeFouls")]
        public bool IncludeFouls { get; set; }

        [DataMember(Name = "includeTurnovers")]
        public bool IncludeTurnovers { get; set; }

        /// <summary>
        /// The JSON key is includeTimeouts while the property is IncludeTimeOuts; stored settings
        /// must use the key.
        /// </summary>
        [DataMember(Name = "includeTimeouts")]
        public bool IncludeTimeOuts { get; set; }

        /// <summary>
        /// All switches are on by default; a stored JSON object that omits a key leaves that switch
        /// on after reading.
        /// </summary>
        public PlayByPlayConfiguration()
        {
            IncludeMadeFreeThrows = true;
            IncludeMissedFreeThrows = true;
            IncludeMadeFieldGoals = true;
            IncludeMissedFieldGoals = true;
            IncludeSubstitutions = true;
            IncludeFouls = true;
            IncludeTurnovers = true;
            IncludeTimeOuts = true;
        }

        public bool Equals(PlayByPlayConfiguration? other)
        {
            if (other is null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // Every switch is compared; a difference in any one makes the filters unequal.
            return IncludeMadeFreeThrows == other.IncludeMadeFreeThrows
                   && IncludeMissedFreeThrows == other.IncludeMissedFreeThrows
                   && IncludeMadeFieldGoals == other.IncludeMadeFieldGoals
                   && IncludeMissedFieldGoals == other.IncludeMissedFieldGoals
                   && IncludeSubstitutions == other.IncludeSubstitutions
                   && IncludeFouls == other.IncludeFouls
                   && IncludeTurnovers == other.IncludeTurnovers
                   && IncludeTimeOuts == other.IncludeTimeOuts;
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

            return Equals((PlayByPlayConfiguration)obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Each step multiplies the running value by 397 and XORs in the next switch, and
                // unchecked lets the product wrap rather than throw even when the build checks
                // overflow. Worked: with every switch true (hash 1), the steps give 1, then 397 ^
                // 1 = 396, then 396 * 397 = 157212 and 157212 ^ 1 = 157213.
                var hashCode = IncludeMadeFreeThrows.GetHashCode();
                hashCode = (hashCode * 397) ^ IncludeMissedFreeThrows.GetHashCode();
                hashCode = (hashCode * 397) ^ IncludeMadeFieldGoals.GetHashCode();
                hashCode = (hashCode * 397) ^ IncludeMissedFieldGoals.GetHashCode();
                hashCode = (hashCode * 397) ^ IncludeSubstitutions.GetHashCode();
                hashCode = (hashCode * 397) ^ IncludeFouls.GetHashCode();
                hashCode = (hashCode * 397) ^ IncludeTurnovers.GetHashCode();
                hashCode = (hashCode * 397) ^ IncludeTimeOuts.GetHashCode();
                return hashCode;
            }
        }

        public static bool operator ==(PlayByPlayConfiguration? left, PlayByPlayConfiguration? right)
        {
            return Equals(left, right);
        }

        public static bool operator !=(PlayByPlayConfiguration? left, PlayByPlayConfiguration? right)
        {
            return Equals(left, right) is false;
        }
    }
}
