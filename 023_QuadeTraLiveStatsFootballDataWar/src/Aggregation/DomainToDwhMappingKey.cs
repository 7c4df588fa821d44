/*
 * Builds composite keys that pair an integer domain id with a mapping string, with equality and
 * hashing over both fields so they can serve as dictionary keys. Most factories take an action's
 * domain id and attach a fixed string made from ActionType and ActionSubtype names, so one id can
 * yield several distinct keys. The kick-off-team key instead uses id 0 with a string derived from
 * the phase, and the retake keys append an index.
 */
namespace QuadeTra.LiveStats.Football.DataWarehouse.LiveStream.Aggregation
{
    using System.Diagnostics;
    using QuadeTra.LiveStats.Football.DataWarehouse.LiveStream.DataContracts;

    /// <summary>
    /// In the debugger the pair shows as id-key, e.g. 42-out.
    /// </summary>
    [DebuggerDisplay("{DomainId}-{MappingKey}")]
    public class DomainToDwhMappingKey
    {
        /// <summary>
        /// Enum values interpolate as their member names, so KickOffKey is "KickOff". Such strings
        /// are not constant expressions, which is why these are static readonly rather than const.
        /// </summary>
        private static readonly string KickOffKey = $"{ActionType.KickOff}";
        /// <summary>
        /// Several of these strings start with a space and others do not. The space is part of the
        /// key, and Equals compares strings exactly, so a key built elsewhere must include it to
        /// match.
        /// </summary>
        private static readonly string PenaltyFoulKey = $" {ActionType.Foul}_{ActionType.PenaltyKick}";
        private static readonly string PenaltyFoulWonKey = $" {ActionType.FoulWon}_{ActionType.PenaltyKick}";
        private static readonly string PenaltyKickAwardedKey = $" {ActionType.PenaltyKick}_{ActionSubtype.Awarded}";
        private static readonly string PenaltyKickTakenKey = $" {ActionType.PenaltyKick}_{ActionSubtype.Taken}";
        private static readonly string PenaltyKickGoalKey = $" {ActionType.PenaltyKick}_{ActionType.Goal}";
        private static readonly string PenaltyKickSaveKey = $" {ActionType.PenaltyKick}_{ActionType.Save}";
        private static readonly string PenaltyCommentKey = $"{ActionType.PenaltyKick}_{ActionType.Comment}";
        /// <summary>
        /// CreateKeeperChangeKey and the two dedicated keeper-change factories share these strings,
        /// so both paths give equal keys for the same id.
        /// </summary>
        private static readonly string KeeperChangeFromKey = $"{ActionType.KeeperChange}_{ActionSubtype.FromPlayer}";
        private static readonly string KeeperChangeToKey = $"{ActionType.KeeperChange}_{ActionSubtype.ToPlayer}";
        private static readonly string FreeKickReasonKey = $" {ActionType.Foul}_{ActionType.FreeKick}";
        private static readonly string FoulAndFoulWonKey = $" {ActionType.FoulWon}_{ActionType.Foul}";
        private static readonly string PenaltyShootoutKickCommentKey = $"{ActionType.ShootoutKick}_{ActionType.Comment}";
        private static readonly string ShotFromGoalKey = $" {ActionType.Shot}";
        /// <summary>
        /// The assist keys differ only in the trailing 1 or 2, which keeps the first and second
        /// assist of one goal apart.
        /// </summary>
        private static readonly string GoalFirstAssistKey = $" {ActionType.Assist}_1";
        private static readonly string GoalSecondAssistKey = $" {ActionType.Assist}_2";
        private static readonly string GoalCommentKey = $"{ActionType.Goal}_{ActionType.Comment}";
        private static readonly string KickOffAfterGoalKey = $" {ActionType.Goal}_{ActionType.KickOff}";
        private static readonly string VarKey = $"{ActionType.VarReview}";

        /// <summary>
        /// Plain literal keys, so unlike the enum-based ones they can be const.
        /// </summary>
        private const string ConcededOrAwardedKey = "ConcededOrAwarded";
        private const string SubstitutionOutKey = "out";
        private const string SubstitutionInKey = "in";

        /// <summary>
        /// Both properties are read-only after construction, which keeps the hash stable while a
        /// key sits in a dictionary.
        /// </summary>
        public string MappingKey { get; }
        public int DomainId { get; }

        public DomainToDwhMappingKey(int domainId, string mappingKey)
        {
            DomainId = domainId;
            MappingKey = mappingKey;
        }

        /// <summary>
        /// Keys built from an id alone use the fixed string "single", so two such keys for the same
        /// id are equal.
        /// </summary>
        public DomainToDwhMappingKey(int domainId) : this(domainId, "single")
        {
        }

        /// <summary>
        /// The subtype contributes its enum name, e.g. ActionSubtype.Taken gives "Taken".
        /// </summary>
        public DomainToDwhMappingKey(int domainId, ActionSubtype subType) : this(domainId, subType.ToString())
        {
        }

        public static string GetKickOffTeamKey(Phase phase)
        {
            // Joins the phase number and type, e.g. phase number 2 gives kickOffTeamRegistered2
            // followed by the type's text.
            return $"kickOffTeamRegistered{phase.Number}{phase.Type}";
        }

        public static string GetPeriodConfirmKey(PeriodType type, int periodNumber)
        {
            // E.g. period number 1 yields Period, then the type's text, then 1.
            return $"Period{type}{periodNumber}";
        }

        private static string PenaltyKickRetakeKey(int retakeIndex)
        {
            // The retake index keeps successive retakes apart: index 2 gives
            // PenaltyKick_Retaken_2.
            return $"{ActionType.PenaltyKick}_{ActionSubtype.Retaken}_{retakeIndex}";
        }

        private static string PenaltyShootoutKickRetakeKey(int retakeIndex)
        {
            return $"{ActionType.ShootoutKick}_{ActionSubtype.Retaken}_{retakeIndex}";
        }

        public override int GetHashCode()
        {
            // An int's hash is its own value, so for id 5 the result is 17 times the string's hash
            // plus 5, wrapping on overflow in the default unchecked context. Equal keys give equal
            // hashes because Equals compares the same two fields.
            return 17 * MappingKey.GetHashCode() + DomainId.GetHashCode();
        }

        public override bool Equals(object other)
        {
            // `as` yields null for objects of other types, so comparing with one returns false
            // instead of throwing.
            var key2 = other as DomainToDwhMappingKey;

            // The same instance returns true before any field is read.
            if (ReferenceEquals(this, key2))
            {
                return true;
            }
            else if (key2 == null)
            {
                return false;
            }

            // String == compares ordinally and case-sensitively, so keys that differ only in case
            // or in a leading space are unequal.
            return MappingKey == key2.MappingKey && DomainId == key2.DomainId;
        }

        public static DomainToDwhMappingKey CreateConcededOrAwardedActionKey(int actionDomainId)
        {
            // Each factory pairs the given id with one fixed string. Calling the same factory
            // twice with one id gives distinct instances that are equal.
            return new DomainToDwhMappingKey(actionDomainId, ConcededOrAwardedKey);
        }

        public static DomainToDwhMappingKey CreateKickOffAfterGoalKey(int kickOffDomainId)
        {
            return new DomainToDwhMappingKey(kickOffDomainId, KickOffAfterGoalKey);
        }

        public static DomainToDwhMappingKey CreateKickOffTeamKey(Phase phase)
        {
            // Id 0 means the phase alone identifies this key, so two phases with the same number
            // and type map to the same key.
            return new DomainToDwhMappingKey(0, GetKickOffTeamKey(phase));
        }

        public static DomainToDwhMappingKey CreateKickOffKey(int actionDomainId)
        {
            return new DomainToDwhMappingKey(actionDomainId, KickOffKey);
        }

        public static DomainToDwhMappingKey CreatePeriodConfirm(int actionDomainId, PeriodType type, int periodNumber)
        {
            return new DomainToDwhMappingKey(actionDomainId, GetPeriodConfirmKey(type, periodNumber));
        }

        public static DomainToDwhMappingKey CreatePenaltyFoulKey(int penaltyDomainId)
        {
            return new DomainToDwhMappingKey(penaltyDomainId, PenaltyFoulKey);
        }

        public static DomainToDwhMappingKey CreatePenaltyFoulWonKey(int penaltyDomainId)
        {
            return new DomainToDwhMappingKey(penaltyDomainId, PenaltyFoulWonKey);
        }

        public static DomainToDwhMappingKey CreatePenaltyAwardedKey(int penaltyDomainId)
        {
            return new DomainToDwhMappingKey(penaltyDomainId, PenaltyKickAwardedKey);
        }

        public static DomainToDwhMappingKey CreatePenaltyTakenKey(int penaltyDomainId)
        {
            return new DomainToDwhMappingKey(penaltyDomainId, PenaltyKickTakenKey);
        }

        public static DomainToDwhMappingKey CreatePenaltyGoalKey(int penaltyDomainId)
        {
            return new DomainToDwhMappingKey(penaltyDomainId, PenaltyKickGoalKey);
        }

        public static DomainToDwhMappingKey CreatePenaltySaveKey(int penaltyDomainId)
        {
            return new DomainToDwhMappingKey(penaltyDomainId, PenaltyKickSaveKey);
        }

        public static DomainToDwhMappingKey CreatePenaltyRetakeKey(int penaltyDomainId, int retakeIndex)
        {
            // E.g. id 10 with index 1 gives PenaltyKick_Retaken_1 under id 10. Index 2 gives a
            // separate key.
            return new DomainToDwhMappingKey(penaltyDomainId, PenaltyKickRetakeKey(retakeIndex));
        }

        public static DomainToDwhMappingKey CreatePenaltyCommentKey(int penaltyDomainId)
        {
            return new DomainToDwhMappingKey(penaltyDomainId, PenaltyCommentKey);
        }

        public static DomainToDwhMappingKey CreatePenaltyShootoutKickRetakeKey(int penaltyDomainId, int retakeIndex)
        {
            return new DomainToDwhMappingKey(penaltyDomainId, PenaltyShootoutKickRetakeKey(retakeIndex));
        }

        public static DomainToDwhMappingKey CreatePenaltyShootoutKickCommentKey(int penaltyDomainId)
        {
            return new DomainToDwhMappingKey(penaltyDomainId, PenaltyShootoutKickCommentKey);
        }

        public static DomainToDwhMappingKey CreatePsoTakersKey(int takersActionDomainId)
        {
            // Literal psoTakers, stored under the id of the takers action.
            return new DomainToDwhMappingKey(takersActionDomainId, "psoTakers");
        }

        public static DomainToDwhMappingKey CreateSubstitutionKey(int substitutionDomainId, bool isOut)
        {
            // isOut chooses "out" or "in", so one substitution id can carry both an out key and an
            // in key.
            return new DomainToDwhMappingKey(substitutionDomainId, isOut ? SubstitutionOutKey : SubstitutionInKey);
        }

        public static DomainToDwhMappingKey CreateKeeperChangeKey(int substitutionDomainId, bool isOut)
        {
            // This reuses the dedicated keeper-change strings, so isOut true here equals
            // CreateKeeperChangeFromKey for the same id.
            return new DomainToDwhMappingKey(substitutionDomainId, isOut ? KeeperChangeFromKey : KeeperChangeToKey);
        }

        public static DomainToDwhMappingKey CreateKeeperChangeFromKey(int gameActionDomainId)
        {
            return new DomainToDwhMappingKey(gameActionDomainId, KeeperChangeFromKey);
        }

        public static DomainToDwhMappingKey CreateKeeperChangeToKey(int gameActionDomainId)
        {
            return new DomainToDwhMappingKey(gameActionDomainId, KeeperChangeToKey);
        }

        public static DomainToDwhMappingKey CreateFreeKickReasonKey(int actionDomainId)
        {
            return new DomainToDwhMappingKey(actionDomainId, FreeKickReasonKey);
        }

        public static DomainToDwhMappingKey CreateFoulAndFoulWonKey(int actionDomainId)
        {
            return new DomainToDwhMappingKey(actionDomainId, FoulAndFoulWonKey);
        }

        public static DomainToDwhMappingKey CreateVarKey(int actionDomainId)
        {
            return new DomainToDwhMappingKey(actionDomainId, VarKey);
        }

        public static DomainToDwhMappingKey CreateGoalFirstAssistKey(int goalDomainId)
        {
            return new DomainToDwhMappingKey(goalDomainId, GoalFirstAssistKey);
        }

        public static DomainToDwhMappingKey CreateGoalSecondAssistKey(int goalDomainId)
        {
            return new DomainToDwhMappingKey(goalDomainId, GoalSecondAssistKey);
        }

        public static DomainToDwhMappingKey CreateShotResultingGoalKey(int goalDomainId)
        {
            // Uses ShotFromGoalKey, which is a leading space followed by the Shot name.
            return new DomainToDwhMappingKey(goalDomainId, ShotFromGoalKey);
        }

        public static DomainToDwhMappingKey CreateGoalCommentKey(int goalDomainId)
        {
            return new DomainToDwhMappingKey(goalDomainId, GoalCommentKey);
        }

        public static DomainToDwhMappingKey CreateLinkedRedOfSecondYellow(int cardDomainId)
            => new DomainToDwhMappingKey(cardDomainId, "redFromSecondYellow");
    }
}
