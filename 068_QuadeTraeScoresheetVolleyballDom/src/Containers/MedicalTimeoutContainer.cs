/*
 * Holds a medical timeout's injuries as substitution items. The initializer gives an empty list,
 * but the second constructor stores the caller's list reference instead, so a null argument leaves
 * Injuries null.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameActions.Substitution;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Shared.Containers
{
    [DataContract]
    public class MedicalTimeoutContainer
    {
        [DataMember(Name = "injuries")]
        public List<SubstitutionItem> Injuries { get; set; } = new();

        public MedicalTimeoutContainer()
        {
        }

        public MedicalTimeoutContainer(List<SubstitutionItem> injuries)
        {
            this.Injuries = injuries;
        }
    }
}
