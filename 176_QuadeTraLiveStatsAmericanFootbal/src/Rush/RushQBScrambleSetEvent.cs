/*
 * Event carrying the QBScramble flag, serialized as "qbScramble"; it stays false unless the
 * one-argument constructor sets it.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.AmericanFootball.Domain.Events.Rush
{
    [DataContract(Namespace = "AmericanFootball.Events")]
    public class RushQBScrambleSetEvent : AmericanFootballEvent
    {
        [DataMember(Name = "qbScramble")] public bool QBScramble { get; set; }

        public RushQBScrambleSetEvent()
        {
        }

        public RushQBScrambleSetEvent(bool qbScramble)
        {
            QBScramble = qbScramble;
        }
    }
}
