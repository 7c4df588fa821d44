/*
 * Records a shot by a team from a pitch location, with its outcome, outcome zone, placement within
 * that zone and save detail. IsShotOutcomeDataEntered decides whether enough outcome data has been
 * logged, and its rule for off-target shots depends on the flag fixed at construction.
 */
using System;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Football.Hubs.Games.ActionLogging.Containers;
using QuadeTra.LiveStats.Football.Hubs.Games.Models;
using QuadeTra.LiveStats.Football.Hubs.Games.Models.Clocks;

namespace QuadeTra.LiveStats.Football.Hubs.Games.ActionLogging.Actions
{
    [DataContract]
    public sealed class Shot : GameAction, IContainerMasterAction, IEffect
    {
        /// <summary>
        /// When true, an off-target shot also needs a Save value before its data counts as entered.
        /// </summary>
        private readonly bool _isMissedShotSaveEnabled;

        [DataMember(Name = "teamId", IsRequired = true)]
        public TeamId TeamId { get; set; }

        [DataMember(Name = "playerId", IsRequired = false)]
        public int? PlayerId { get; set; }

        [DataMember(Name = "pitchLocation", IsRequired = false)]
        public Location PitchLocation { get; set; }

        [DataMember(Name = "outcome", IsRequired = false)]
        public ShotOutcome? Outcome { get; set; }

        [DataMember(Name = "outcomeZone", IsRequired = false)]
        public ShotOutcomeZone? OutcomeZone { get; set; }

        [DataMember(Name = "locationWithinOutcomeZone", IsRequired = false)]
        public Location LocationWithinOutcomeZone { get; set; }

        [DataMember(Name = "save", IsRequired = false)]
        public ShotSave? Save { get; set; }

        [DataMember(Name = "isCausedByAction")]
        public bool IsCausedByAction => CausedByAction != null;

        /// <summary>
        /// An in-memory link with no id member; only IsCausedByAction is serialized.
        /// </summary>
        [IgnoreDataMember]
        public GameAction CausedByAction { get; set; }

        public Shot(
            int id,
            GameTime gameTime,
            TeamId teamId,
            Location pitchLocation,
            bool isMissedShotSaveEnabled) : base(id, gameTime)
        {
            TeamId = teamId;
            PitchLocation = pitchLocation;
            _isMissedShotSaveEnabled = isMissedShotSaveEnabled;
        }

        public bool IsShotOutcomeDataEntered()
        {
            if (Outcome == null)
            {
                return false;
            }

            // Blocked needs nothing more, OnTarget needs Save, and OffTarget needs Save only when
            // the flag is on. For example, OffTarget with the flag on and Save null returns false;
            // with the flag off it returns true.
            switch (Outcome)
            {
                case ShotOutcome.Blocked:
                    return true;
                case ShotOutcome.OffTarget:
                    return !_isMissedShotSaveEnabled || Save != null;
                case ShotOutcome.OnTarget:
                    return Save != null;
                default:
                    // A ShotOutcome value outside the three handled cases throws instead of
                    // returning an answer.
                    throw new ArgumentOutOfRangeException(nameof(Outcome), Outcome, null);
            }
        }

        ActionContainer IContainerMasterAction.WrapInContainer() => new ShotContainer(this);
    }
}
