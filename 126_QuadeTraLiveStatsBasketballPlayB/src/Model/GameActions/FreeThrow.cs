/*
 * Represents a free-throw attempt as a Shot worth one point when made. It records the attempt's
 * place in its free-throw sequence, and nests an assist and a rebound under it when the model
 * carries them.
 */
using QuadeTra.LiveStats.Basketball.PlayByPlay.Properties;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Shot;

namespace QuadeTra.LiveStats.Basketball.PlayByPlay.Model.GameActions
{
    public sealed class FreeThrow : Shot
    {
        public int ShotSequenceNo { get; }
        public int SequenceLength { get; }
        private readonly AwardedFreeThrows? _awardedFreeThrows;

        /// <summary>
        /// 1 when Succeeded is true, otherwise 0.
        /// </summary>
        public override int MadePoints => Succeeded == true ? 1 : 0;

        public bool FastBreak { get; }

        public FreeThrow(FreeThrowModel model) : base(model)
        {
            ShotSequenceNo = model.SequenceNumber;
            SequenceLength = model.SequenceLength;
            FastBreak = model.IsFastBreak;
            _awardedFreeThrows = model.AwardedFreeThrows;

            if (model.Assist != null)
            {
                AddChild(new Assist(model.Assist, this));
            }

            if (model.Rebound != null)
            {
                AddChild(new Rebound(model.Rebound, this));
            }
        }

        public override string GetDisplayString(GameTypeDto gameType = GameTypeDto.Basketball)
        {
            // One-and-one attempts omit the sequence length and fast-break marker; the first made
            // attempt shows the one-and-one text, "1" and the made text.
            if (_awardedFreeThrows == AwardedFreeThrows.OneAndOne)
            {
                return
                    $"{Resources.OneAndOneFreeThrow} {ShotSequenceNo} {(Succeeded ? Resources.Made : Resources.Missed)}";
            }

            // When FastBreak is false the empty string leaves two spaces after the free-throw
            // text. For example, a missed second attempt of three shows the free-throw text, "2 -
            // 3" and the missed text.
            return
                $"{Resources.FreeThrow} {(FastBreak ? Resources.FastBreak : string.Empty)} {ShotSequenceNo} - {SequenceLength} {(Succeeded ? Resources.Made : Resources.Missed)}";
        }

        public override string GetShortDisplayString()
        {
            return !Succeeded ? Resources.FreeThrowMissedShort : Resources.FreeThrowMadeShort;
        }
    }
}
