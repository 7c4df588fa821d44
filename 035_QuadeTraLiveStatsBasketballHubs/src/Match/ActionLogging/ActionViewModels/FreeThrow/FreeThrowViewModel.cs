/*
 * Models one free throw in a set of one to three, deriving its subtype from its position in the
 * set instead of storing it.
 */
using QuadeTra.LiveStats.Core;
using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels.FreeThrow;

[DataContract]
public sealed class FreeThrowViewModel : ScoringActionViewModel
{
    /// <summary>
    /// Jagged table indexed by [sequenceLength - 1][sequenceNumber - 1]; its row lengths of 1, 2
    /// and 3 match the allowed sequence lengths.
    /// </summary>
    private static readonly FreeThrowSubtype[][] _freeThrowTypeIndex =
    {
        new[] {FreeThrowSubtype.Throw1Of1},
        new[] {FreeThrowSubtype.Throw1Of2, FreeThrowSubtype.Throw2Of2},
        new[] {FreeThrowSubtype.Throw1Of3, FreeThrowSubtype.Throw2Of3, FreeThrowSubtype.Throw3Of3}
    };

    /// <summary>
    /// Range-checks the length to 1..3 and the number to 1..length before indexing. For example,
    /// number 2 of length 3 reads row 2, column 1, giving Throw2Of3.
    /// </summary>
    private static FreeThrowSubtype GetFreeThrowType(int sequenceNumber, int sequenceLength)
    {
        Guard.ArgumentWithinRange(sequenceLength, 1, 3, nameof(sequenceLength));
        Guard.ArgumentWithinRange(sequenceNumber, 1, sequenceLength, nameof(sequenceNumber));

        return _freeThrowTypeIndex[sequenceLength - 1][sequenceNumber - 1];
    }

    /// <summary>
    /// Links back to the awarding foul and is null when no foul id is given. It has no DataMember,
    /// so it is not serialized.
    /// </summary>
    public int? CausedByFoulId { get; set; }

    [DataMember(IsRequired = true, Name = "sequenceNumber")]
    public int SequenceNumber { get; set; }

    [DataMember(IsRequired = true, Name = "sequenceLength")]
    public int SequenceLength { get; set; }
    
    /// <summary>
    /// Computed on every read, so serializing an instance whose sequence values are out of range,
    /// such as the default 0 and 0, fails the range checks.
    /// </summary>
    [DataMember(IsRequired = true, Name = "subtype")]
    public FreeThrowSubtype Subtype => GetFreeThrowType(SequenceNumber, SequenceLength);

    [DataMember(IsRequired = true, Name = "fastBreak")]
    public bool FastBreak { get; set; }

    [DataMember(IsRequired = true, Name = "setId")]
    public Guid SetId { get; set; }

    public FreeThrowViewModel()
    {
    }

    public FreeThrowViewModel(int freeThrowId, int? foulId, InGameTimeViewModel actionTime, int sequenceNumber,
        int sequenceLength, PlayerViewModel player, bool succeeded, bool fastBreak, Guid setId) : base(freeThrowId, actionTime)
    {
        SequenceLength = sequenceLength;
        SequenceNumber = sequenceNumber;
        CausedByFoulId = foulId;

        // The team comes from the shooter, so player must be non-null.
        TeamId = player.TeamId;
        Player = player;
        Succeeded = succeeded;
        FastBreak = fastBreak;
        SetId = setId;
    }
}
