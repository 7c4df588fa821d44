using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.IceHockey.Domain.Shared
{
    /// <summary>
    /// The name that players and officials share.
    /// </summary>
    [DataContract(Namespace = SharedConstants.SharedNamespace)]
    public abstract class Person
    {
        [DataMember(Name = "firstName")]
        public string FirstName { get; set; }

        [DataMember(Name = "lastName")]
        public string LastName { get; set; }
    }
}
