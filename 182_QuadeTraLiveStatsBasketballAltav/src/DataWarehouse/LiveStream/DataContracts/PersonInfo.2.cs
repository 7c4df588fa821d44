/*
 * Data contract for a named person with optional id fields; Player extends it.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Altavel.DataWareHouse.LiveStream.DataContracts
{
    [DataContract]
    public class PersonInfo
    {
        /// <summary>
        /// Both names are required members, so data contract deserialization fails if either is
        /// missing.
        /// </summary>
        [DataMember(IsRequired = true, Name = "firstName")]
        public string FirstName { get; set; }
        
        [DataMember(IsRequired = true, Name = "familyName")]
        public string FamilyName { get; set; }

        [DataMember(EmitDefaultValue = false, Name="personId")]
        public int PersonId { get; set; }
        
        [DataMember(EmitDefaultValue = false, Name = "externalId")]
        public string ExternalId { get; set; }
        
        /// <summary>
        /// Objects created with new start with empty names rather than null.
        /// </summary>
        public PersonInfo()
        {
            FirstName = "";
            FamilyName = "";
        }

        /// <summary>
        /// A shallow copy separates the clone fully, since every member is a string or an int.
        /// </summary>
        public PersonInfo Clone()
        {
            return (PersonInfo)MemberwiseClone();
        }
    }
}
