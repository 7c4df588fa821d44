/*
 * Models one free throw within a sequence of one to three throws, always worth one point. Its
 * subtype is not stored but looked up on each read from SequenceNumber and SequenceLength through
 * a static jagged table. Its children are an optional assist and rebound, removed by reference
 * with the matching No* flag set.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Common;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Common.ActionBase;
using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Shot;

[DataContract]
public sealed class FreeThrowModel : ScoringActionModel
{
    /// <summary>
    /// CausedByFoulId and AwardedFreeThrows carry no DataMember attribute, so they sit outside the
    /// data contract.
    /// </summary>
    public int? CausedByFoulId { get; set; }
    public AwardedFreeThrows? AwardedFreeThrows { get; set; }

    [DataMember(IsRequired = true, Name = "sequenceNumber")]
    public int SequenceNumber { get; set; }

    [DataMember(IsRequired = true, Name = "sequenceLength")]
    public int SequenceLength { get; set; }

    /// <summary>
    /// Both inputs default to 0, which lies outside the ranges checked below, so a valid pair must
    /// be set before Subtype is read or the model is serialized.
    /// </summary>
    [DataMember(IsRequired = true, Name = "subtype")]
    public FreeThrowSubtype Subtype => GetFreeThrowType(SequenceNumber, SequenceLength);

    [DataMember(IsRequired = true, Name = "isFastBreak")]
    public bool IsFastBreak { get; set; }

    [DataMember(Name = "isScoreChanged")]
    public bool IsScoreChanged { get; set; }

    [DataMember(IsRequired = true, Name = "setId")]
    public Guid SetId { get; set; }

    public override int Points => 1;
    public override ActionType ActionType => ActionType.FreeThrow;

    /// <summary>
    /// The row index is the sequence length minus one and the column is the throw number minus one.
    /// The first row holds a single default FreeThrowSubtype, so a one-throw sequence returns that
    /// default.
    /// </summary>
    private static readonly FreeThrowSubtype[][] _freeThrowTypeIndex =
    [
        new FreeThrowSubtype[1],
        [
            FreeThrowSubtype.Throw1Of2,
            FreeThrowSubtype.Throw2Of2
        ],
        [
            FreeThrowSubtype.Throw1Of3,
            FreeThrowSubtype.Throw2Of3,
            FreeThrowSubtype.Throw3Of3
        ]
    ];

    /// <summary>
    /// Example: number 2 and length 3 read row 2, column 1 and give Throw2Of3.
    /// </summary>
    private static FreeThrowSubtype GetFreeThrowType(int sequenceNumber, int sequenceLength)
    {
        Guard.ArgumentWithinRange(sequenceLength, 1, 3, nameof(sequenceLength));
        Guard.ArgumentWithinRange(sequenceNumber, 1, sequenceLength, nameof(sequenceNumber));
        return _freeThrowTypeIndex[sequenceLength - 1][sequenceNumber - 1];
    }

    public override IEnumerable<ChildGameAction> GetChildren()
    {
        if (Assist != null)
        {
            yield return Assist;
        }

        if (Rebound != null)
        {
            yield return Rebound;
        }
    }

    public override void RemoveChild(ChildGameAction action)
    {
        if (ReferenceEquals(Assist, action))
        {
            Assist = null;
            NoAssist = true;
        }

        if (ReferenceEquals(Rebound, action))
        {
            Rebound = null;
            NoRebound = true;
        }
    }
}
