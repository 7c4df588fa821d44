/*
 * Data contract with the shared video review fields from VideoReviewContainerBase plus a Guid,
 * serialized as videoReviewId, that identifies the review being edited.
 */
using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.IceHockey.Domain.Shared.Containers
{
    [DataContract(Namespace = SharedConstants.SharedNamespace)]
    public class EditVideoReviewContainer : VideoReviewContainerBase
    {
        [DataMember(Name = "videoReviewId")]
        public Guid VideoReviewId { get; set; }
    }
}
