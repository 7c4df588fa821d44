/*
 * Models one free throw of a sequence. The serialized subtype is never stored but is worked out on
 * each read from SequenceNumber and SequenceLength through a fixed table.
 */
using System;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.Basketball.Altavel.Hubs.Match.ActionLogging.ActionViewModels.FreeThrow
{
	[DataContract]
	public class FreeThrowViewModel : ScoringActionViewModel
	{
		/// <summary>
		/// Row i holds the subtypes for sequences of length i + 1, and the single-throw row holds
		/// one default-valued entry.
		/// </summary>
		private static readonly FreeThrowSubtype[][] FreeThrowTypeIndex =
		{
			new FreeThrowSubtype[1],
			new[]
			{
				FreeThrowSubtype.Throw1Of2,
				FreeThrowSubtype.Throw2Of2
			},
			new[]
			{
				FreeThrowSubtype.Throw1Of3,
				FreeThrowSubtype.Throw2Of3,
				FreeThrowSubtype.Throw3Of3
			}
		};

		/// <summary>
		/// Both arguments are range-checked before the one-based lookup: number 2 of length 3 reads
		/// row 2, slot 1, which gives Throw2Of3.
		/// </summary>
		private static FreeThrowSubtype GetFreeThrowType(int sequenceNumber, int sequenceLength)
		{
			Guard.ArgumentWithinRange(sequenceLength, 1, 3, "sequenceLength");
			Guard.ArgumentWithinRange(sequenceNumber, 1, sequenceLength, "sequenceNumber");

			return FreeThrowTypeIndex[sequenceLength-1][sequenceNumber-1];
		}

		/// <summary>
		/// Not a data member, so the foul link is not serialized.
		/// </summary>
		public int? CausedByFoulId { get; set; }

		[DataMember(IsRequired = true, Name = "sequenceNumber")]
		public int SequenceNumber { get; set; }

		[DataMember(IsRequired = true, Name = "sequenceLength")]
		public int SequenceLength { get; set; }

		[DataMember(IsRequired = true, Name = "subtype")]
		public FreeThrowSubtype Subtype { get { return GetFreeThrowType(SequenceNumber, SequenceLength); } }

		[DataMember(IsRequired = true, Name = "fastBreak")]
		public bool FastBreak { get; set; }

		[DataMember(IsRequired = true, Name = "setId")]
		public Guid SetId { get; set; }

		public FreeThrowViewModel()
		{
		}
		public FreeThrowViewModel(    int freeThrowId, 
											int? foulId, 
											InGameTimeViewModel actionTime, 
											int sequenceNumber, 
											int sequenceLength, 
											PlayerViewModel player, 
											bool succeeded,
											bool fastBreak,
											Guid setId) 
			: base(freeThrowId, actionTime)
		{
			SequenceLength = sequenceLength;
			SequenceNumber = sequenceNumber;
			CausedByFoulId = foulId;
			// The team is taken from the player, so player must not be null.
			TeamId = player.TeamId;
			Player = player;
			Succeeded = succeeded;
			FastBreak = fastBreak;
			SetId = setId;
		}
	}
}
