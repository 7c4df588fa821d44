/*
 * Exception describing why an event batch failed sequencing: it records whether the batch had a
 * gap, whether it began at the wrong sequence, and the last valid sequence number.
 */
using System;

namespace QuadeTra.LiveStats.RemoteDataStore.DataContracts.Exception
{
    public class SequencingException : System.Exception
    {
        public bool GapInBatch { get; set; }

        public bool WrongStartSequence { get; set; }

        public int LastValidSequence { get; set; }

        /// <summary>
        /// Both flags default to false and the sequence to 0, so a message-only throw reports
        /// neither cause.
        /// </summary>
        public SequencingException(string message, bool gapInBatch = false, bool wrongStartSequence = false, int lastValidSequenceNo = 0) : base(message)
        {
            this.GapInBatch = gapInBatch;
            this.WrongStartSequence = wrongStartSequence;
            this.LastValidSequence = lastValidSequenceNo;
        }
    }
}
