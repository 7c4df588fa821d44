/*
 * Shared base for containers whose slots hold game actions. Subclasses list their actions through
 * GetActions and clear them through RemoveAction, and the base derives emptiness and flags from
 * that list.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts;
using QuadeTra.LiveStats.Basketball.Altavel.Hubs.Match.ActionLogging.ActionViewModels;

namespace QuadeTra.LiveStats.Basketball.Altavel.Hubs.Match.ActionLogging.ContainerViewModels
{
	[DataContract]
	public abstract class GameActionContainerViewModel : ActionContainerViewModel
	{
		internal abstract IEnumerable<ActionViewModel> GetActions();
		internal abstract bool RemoveAction(ActionViewModel action);
	
		internal virtual bool IsEmpty()
		{
			return GetActions().Any() == false;
		}
		
		protected void SetMemberAction<TActionViewModel>(out TActionViewModel member, TActionViewModel value)
			where TActionViewModel : ActionViewModel
		{
			member = value;
			if (member != null)
				member.Container = this;
		}

		protected override GameActionFlagDto[] GetFlags()
		{
			// Actions with null Flags are skipped, and a flag carried by several actions appears
			// once.
			return GetActions().Where(a => a.Flags != null).SelectMany(a => a.Flags).Distinct().ToArray();
		}
	}
}
