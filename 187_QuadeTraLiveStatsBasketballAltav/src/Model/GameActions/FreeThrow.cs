using QuadeTra.LiveStats.Basketball.Altavel.Aggregators.Common;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts;
using QuadeTra.LiveStats.Basketball.Altavel.PlayByPlay.Properties;

namespace QuadeTra.LiveStats.Basketball.Altavel.PlayByPlay.Model.GameActions
{
    /// <summary>
    /// Class representing a free throw in the PlayByPlay object graph
    /// </summary>
    public sealed class FreeThrow : Shot
    {
        /// <summary>
        /// Shot number of this free throw
        /// </summary>
        public int ShotSequenceNo { get; internal set; }

        /// <summary>
        /// Total number of free throws to be shot
        /// </summary>
        public int SequenceLength { get; internal set; }

        /// <summary>
        /// Number of points made by this free throw
        /// </summary>
        public override int MadePoints
        {
            get
            {
                if (!Succeeded)
                {
                    return 0;
                }

                // Each made free throw is worth one point.
                return 1;
            }
        }

        /// <summary>
        /// Whether this free throw is fast brake
        /// </summary>
        public bool FastBreak { get; internal set; }
        
        public FreeThrow(int id, GameTime time, TeamIdDto teamId, bool succeeded, int shotSequenceNo, int sequenceLength, bool fastBreak) 
            : base(id, succeeded)
        {
            TeamId = teamId;
            Time = time;
            ShotSequenceNo = shotSequenceNo;
            SequenceLength = sequenceLength;
            FastBreak = fastBreak;
        }

        public override string GetDisplayString()
        {
            var fastBreakString = FastBreak ? Resources.FastBreak : string.Empty;

            // Renders as "number - total", e.g. "2 - 3" for the second of three free throws.
            var shotSequenceNumbers = $"{ShotSequenceNo} - {SequenceLength} ";

            string resultString = Succeeded ? Resources.Made : Resources.Missed;

            // A free throw outside a fast break leaves an empty part and a doubled space.
            return $"{Resources.FreeThrow} {fastBreakString} " +
                   $"{shotSequenceNumbers}" +
                   $"{resultString}";
        }

        public override string GetShortDisplayString()
        {
            if (!Succeeded)
            {
                return Resources.FreeThrowMissedShort;
            }

            return Resources.FreeThrowMadeShort;
        }
    }
}
