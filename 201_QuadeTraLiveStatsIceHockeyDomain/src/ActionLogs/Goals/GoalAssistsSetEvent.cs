/*
 * Carries a change to a goal's assists as a data-contract event. Each assist player is held in a
 * SettableField<Guid?>, next to the ice location of that assist. The obsolete plain Guid?
 * properties are still serialized so that older payloads keep loading. When the settable backing
 * fields are missing, or neither is set, reading either settable property first rebuilds both
 * fields from those legacy values.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.IceHockey.Domain.Shared;
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Locations;

namespace QuadeTra.LiveStats.IceHockey.Domain.Events.ActionLogs.Goals
{
    [DataContract(Namespace = "IceHockey.Events")]
    public class GoalAssistsSetEvent : IceHockeyEvent
    {
        /// <summary>
        /// Both settable properties share these backing fields, and either getter may overwrite
        /// both together, so reading one property can change what the other returns.
        /// </summary>
        private SettableField<Guid?> primaryAssistPlayerId;
        private SettableField<Guid?> secondaryAssistPlayerId;

        [DataMember(Name = "primaryAssistPlayerId")]
        [Obsolete("This property is Obsolete and only left for backwards compatibility purposes. Use SettableFieldPPrimaryAssistPlayerId instead.", false)]
        public Guid? PrimaryAssistPlayerId { get; set; }

        [DataMember(Name = "secondaryAssistPlayerId")]
        [Obsolete("This property is Obsolete and only left for backwards compatibility purposes. Use SettableFieldPSecondaryAssistPlayerId instead.", false)]
        public Guid? SecondaryAssistPlayerId { get; set; }

        [DataMember(Name = "settableFieldPrimaryAssistPlayerId")]
        public SettableField<Guid?> SettableFieldPrimaryAssistPlayerId
        {
            get
            {
                // This falls back to the legacy properties when a field is null or neither field
                // is set. For example, a payload carrying only the old primaryAssistPlayerId = G
                // produces SettableField(G) here, and a SettableField wrapping null for the
                // secondary.
                if (IsBackwardsCompatibilityAssistsSet())
                {
                    primaryAssistPlayerId = new SettableField<Guid?>(PrimaryAssistPlayerId);
                    secondaryAssistPlayerId = new SettableField<Guid?>(SecondaryAssistPlayerId);
                }
                return primaryAssistPlayerId;
            }
            set
            {
                primaryAssistPlayerId = value;
            }
        }

        [DataMember(Name = "settableFieldSecondaryAssistPlayerId")]
        public SettableField<Guid?> SettableFieldSecondaryAssistPlayerId
        {
            get
            {
                if (IsBackwardsCompatibilityAssistsSet())
                {
                    primaryAssistPlayerId = new SettableField<Guid?>(PrimaryAssistPlayerId);
                    secondaryAssistPlayerId = new SettableField<Guid?>(SecondaryAssistPlayerId);
                }
                return secondaryAssistPlayerId;
            }
            set
            {
                secondaryAssistPlayerId = value;
            }
        }

        [DataMember(Name = "primaryAssistLocation")]
        public IceLocation PrimaryAssistLocation { get; set; }

        [DataMember(Name = "secondaryAssistLocation")]
        public IceLocation SecondaryAssistLocation { get; set; }

        /// <summary>
        /// The fields start as empty SettableField instances, which the getters treat as "neither
        /// set", so the legacy properties are consulted until a settable value is assigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public GoalAssistsSetEvent()
        {
            primaryAssistPlayerId = new SettableField<Guid?>();
            secondaryAssistPlayerId = new SettableField<Guid?>();
        }

        /// <summary>
        /// The arguments are assigned through the property setters, so passing null leaves a null
        /// field, and a later read then falls back to the obsolete properties.
        /// </summary>
        public GoalAssistsSetEvent(
            SettableField<Guid?> primaryAssistPlayerId,
            SettableField<Guid?> secondaryAssistPlayerId,
            IceLocation primaryAssistLocation,
            IceLocation secondaryAssistLocation)
        {
            SettableFieldPrimaryAssistPlayerId = primaryAssistPlayerId;
            SettableFieldSecondaryAssistPlayerId = secondaryAssistPlayerId;
            PrimaryAssistLocation = primaryAssistLocation;
            SecondaryAssistLocation = secondaryAssistLocation;
        }

        /// <summary>
        /// Operator precedence reads this as null || null || (!primary.IsSet &amp;&amp;
        /// !secondary.IsSet). If only one of the two fields is set, the settable values win and the
        /// legacy properties are ignored.
        /// </summary>
        private bool IsBackwardsCompatibilityAssistsSet()
        {
            return primaryAssistPlayerId == null ||
                   secondaryAssistPlayerId == null ||
                   !primaryAssistPlayerId.IsSet && !secondaryAssistPlayerId.IsSet;
        }
    }
}
