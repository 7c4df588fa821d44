/*
 * Data contract that adds two fields to the shared video review fields: a period Guid and a
 * GameActionRelativePosition, serialized as periodId and insertPosition.
 */
using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.IceHockey.Domain.Shared.Containers
{
    [DataContract(Namespace = SharedConstants.SharedNamespace)]
    public class InsertVideoReviewContainer : VideoReviewContainerBase
    {
        [DataMember(Name = "periodId")]
        public Guid PeriodId { get; set; }

        [DataMember(Name = "insertPosition")]
        public GameActionRelativePosition InsertPosition { get; set; }
    }
}
