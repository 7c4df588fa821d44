/*
 * Base for actions that can score, adding whether the attempt succeeded. Its KnownType entries let
 * free throws and field goals pass where this type is declared. Only the last constructor sets
 * Succeeded; the others leave it false.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Basketball.Altavel.Hubs.Match.ActionLogging.ActionViewModels.FreeThrow;
using QuadeTra.LiveStats.Basketball.Altavel.Hubs.Match.ActionLogging.ActionViewModels.Shots;

namespace QuadeTra.LiveStats.Basketball.Altavel.Hubs.Match.ActionLogging.ActionViewModels
{
	[KnownType(typeof(FreeThrowViewModel))]
	[KnownType(typeof(FieldGoalViewModel))]
	[DataContract]
	public class ScoringActionViewModel : ActionViewModel
	{
		[DataMember(IsRequired = true, Name = "succeeded")] public bool Succeeded { get; set; }

		protected ScoringActionViewModel()
		{
		}

		protected ScoringActionViewModel(int id) : base(id)
		{
		}

		protected ScoringActionViewModel(int id, InGameTimeViewModel gameTime) : base(id, gameTime)
		{
		}

		protected ScoringActionViewModel(int id, InGameTimeViewModel gameTime, bool succeeded) : base(id, gameTime)
		{
			Succeeded = succeeded;
		}
	}
}
