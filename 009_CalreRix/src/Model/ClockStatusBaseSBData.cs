using System;

namespace CalreRix.Model
{
    /// <summary>
    /// Clock status bytes shared by both sports, at the offsets SBDataStartStopSignal uses. A frame
    /// needs at least 119 characters to reach them.
    /// </summary>
    public class ClockStatusBaseSBData : LayerBaseSBData
    {
        /// <summary>
        /// Clock status character, ' ' when not set
        /// </summary>
        public String ClockStatus
        {
            // ' ' means unset, and SBDataStartStopSignal fills it.
            get => GetStringFromPositions(116, 116);
            set => InsertSBData(value, 116, 116);
        }
        /// <summary>
        /// Clock Mode character, e.g. ':' or '.'
        /// </summary>
        public String ClockMode
        {
            get => GetStringFromPositions(117, 117);
            set => InsertSBData(value, 117, 117);
        }
        /// <summary>
        /// Play clock status character, ' ' when not set
        /// </summary>
        public String PlayClockStatus
        {
            get => GetStringFromPositions(118, 118);
            set => InsertSBData(value, 118, 118);
        }
    }
}
