/*
 * Builds a value key from an integer id and a string label, with equality and hashing over both,
 * so equal keys match in hash-based collections. The constructors derive the label from the fixed
 * "single", or from the name of an ActionType or ActionSubType member. The static factories build
 * labels for the first and second goal assists.
 */
using QuadeTra.LiveStats.Football.InVenueFeed.DataContracts.Action;

namespace QuadeTra.LiveStats.Football.InVenueFeed
{
    public class DomainToSequenceKey
    {
        public string Key { get; }
        public int DomainId { get; }

        public DomainToSequenceKey(int domainId, string key)
        {
            DomainId = domainId;
            Key = key;
        }

        public DomainToSequenceKey(int domainId)
            : this(domainId, "single")
        {
        }

        public DomainToSequenceKey(int domainId, ActionType subType)
            : this(domainId, subType.ToString())
        {
        }

        public DomainToSequenceKey(int domainId, ActionSubType subType)
            : this(domainId, subType.ToString())
        {
        }

        /// <summary>
        /// Key must be non-null here, because Key.GetHashCode() on a null Key throws; DomainId is
        /// mixed in so that equal labels under different ids usually hash apart.
        /// </summary>
        public override int GetHashCode()
        {
            return 17 * Key.GetHashCode() + DomainId.GetHashCode();
        }

        /// <summary>
        /// The comparison uses only the label string, so a key from an ActionType and one from an
        /// ActionSubType with the same member name and id are equal.
        /// </summary>
        public override bool Equals(object other)
        {
            if (ReferenceEquals(this, other))
            {
                return true;
            }

            if (other is not DomainToSequenceKey key)
            {
                return false;
            }

            return Key == key.Key && DomainId == key.DomainId;
        }
        
        public static DomainToSequenceKey CreateGoalFirstAssistKey(int gameActionId) =>
            new DomainToSequenceKey(gameActionId, GoalFirstAssistKey);
        
        public static DomainToSequenceKey CreateGoalSecondAssistKey(int gameActionId) =>
            new DomainToSequenceKey(gameActionId, GoalSecondAssistKey);

        public static DomainToSequenceKey FromActionType(int gameActionId, ActionType actionType) =>
            new DomainToSequenceKey(gameActionId, actionType);

        /// <summary>
        /// The "_1" and "_2" suffixes keep these labels from equalling the plain "Assist" label
        /// that FromActionType gives for ActionType.Assist with the same id.
        /// </summary>
        private static readonly string GoalFirstAssistKey = $" {ActionType.Assist}_1";
        private static readonly string GoalSecondAssistKey = $" {ActionType.Assist}_2";
    }
}
