/*
 * Data contract for the "officials" message: a commissioner, three referee slots and a list of
 * statisticians. New instances start with empty person objects and an empty list.
 * CleanRefereesAndComissioner nulls the four persons, so with EmitDefaultValue false they drop out
 * of serialized output. Clone copies every nested person and the statistician list.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Altavel.DataWareHouse.LiveStream.DataContracts
{
    [DataContract]
    public class SetupOfficialsMessage: IdMessageBase
    {
        [DataMember(EmitDefaultValue = false, Name="commissioner")]
        public PersonInfo Commissioner { get; set; }

        [DataMember(EmitDefaultValue = false, Name="referee1")]
        public PersonInfo Referee1 { get; set; }
        
        [DataMember(EmitDefaultValue = false, Name="referee2")]
        public PersonInfo Referee2 { get; set; }
        
        [DataMember(EmitDefaultValue = false, Name="referee3")]
        public PersonInfo Referee3 { get; set; }

        [DataMember(EmitDefaultValue = false, Name="statisticians")]
        public IList<Statistician> Statisticians { get; set; }

        public SetupOfficialsMessage()
        {
            Statisticians = new List<Statistician>();

            Referee1 = new PersonInfo();
            Referee2 = new PersonInfo();
            Referee3 = new PersonInfo();
            Commissioner = new PersonInfo();
        }
        
        /// <summary>
        /// The value is fixed at "officials", and assignments are ignored.
        /// </summary>
        public override string Type
        {
            get { return "officials"; }
            set {}
        }

        public SetupOfficialsMessage Clone()
        {
            // MemberwiseClone shares the original references, so each person and the list are
            // replaced with copies below; nulls stay null.
            var message = (SetupOfficialsMessage)MemberwiseClone();
            
            message.Referee1 = Referee1?.Clone();
            message.Referee2 = Referee2?.Clone();
            message.Referee3 = Referee3?.Clone();
            message.Commissioner = Commissioner?.Clone();
            // Builds a new List of cloned entries, so adding or removing statisticians on the
            // clone leaves the original alone. Null entries stay null.
            message.Statisticians = Statisticians?.Select(s => s?.Clone()).ToList();

            return message;
        }

        /// <summary>
        /// Clears only the four persons; Statisticians are kept.
        /// </summary>
        internal void CleanRefereesAndComissioner()
        {
            Commissioner = null;
            Referee1 = null;
            Referee2 = null;
            Referee3 = null;
        }
    }
}
