using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Domain;

namespace QuadeTra.LiveStats.Football.Domain.Setup
{
    /// <summary>
    /// Class used only for detecting the duplicates of the setup entities based on all attributes.
    /// </summary>
    internal class AttributesAwareEntity<TId> : EntityBase<TId>
    {
        /// <summary>
        /// Identity still comes from EntityBase through the id; attribute comparison is a separate,
        /// opt-in check.
        /// </summary>
        protected AttributesAwareEntity(TId id)
        : base(id) { }

        /// <summary>
        /// Determines whether this object is equal any to other object by all attributes 
        /// </summary>
        public bool AreAttributesEqual(AttributesAwareEntity<TId> other)
        {
            // Null is never attribute-equal, so callers can pass a possibly missing entity without
            // checking it first.
            if (other is null)
            {
                return false;
            }

            // Both sides use the list order of GetAttributesToCompare, so attributes are matched
            // by position. Overrides must return the same attributes in the same order for every
            // instance.
            var thisAttributes = new EquatableAttributesCollection(GetAttributesToCompare());
            var otherAttributes = new EquatableAttributesCollection(other.GetAttributesToCompare());

            // The operator compares the equality components of Equatable, not references, so two
            // separate collections with equal attributes compare equal.
            return thisAttributes == otherAttributes;
        }

        /// <summary>
        /// Gets the list of attributes to use in the equality comparison
        /// </summary>
        protected virtual List<object> GetAttributesToCompare()
        {
            // By default only the id is compared, which makes attribute equality the same as
            // identity. Subclasses add their fields to the list to detect duplicates with
            // differing ids or data.
            return new() { Id };
        }

        private sealed class EquatableAttributesCollection : Equatable
        {
            private readonly List<object> _equalityComponents;

            public EquatableAttributesCollection(IEnumerable<object> attributesToCompare)
            {
                // The attributes are copied into a list when the collection is built, so later
                // changes to the source sequence do not affect the comparison.
                _equalityComponents = attributesToCompare.ToList();
            }

            protected override IEnumerable<object> GetEqualityComponents()
            {
                return _equalityComponents;
            }
        }
    }
}
