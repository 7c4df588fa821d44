/*
 * Keeps an ordered, in-memory log of action messages. Each added message gets the next sequence
 * number as its MessageId, and non-administrative messages also get a feed action number. Lookup
 * maps from feed number and from an optional domain id point back to that sequence number. Reads
 * return clones rather than the stored messages. Parent-to-child domain-id links let the linked
 * actions of a parent be fetched, and Clear resets the counters and every map together.
 */
using System.Collections.Generic;
using QuadeTra.LiveStats.Basketball.TvFeed.DataContracts;

namespace QuadeTra.LiveStats.Basketball.TvFeed.Aggregators
{
	internal class ActionMessageLog
	{
		public int LastSequenceId { get; private set; }
		public int LastTvFeedId { get; private set; }

		private readonly Dictionary<int, int> tvFeedIdToSequenceId;
		private readonly Dictionary<int, int> domainIdToSequenceId;
		/// <summary>
		/// Keyed by sequence id, which runs 1, 2, 3 without gaps after Clear, so GetCloneMessages
		/// can index it directly by number.
		/// </summary>
		private readonly SortedList<int, ActionMessage> sequenceIdToMessage;
		/// <summary>
		/// Parent domain id to the domain ids of actions linked to it. Clear empties this map too.
		/// </summary>
		private readonly Dictionary<int, HashSet<int>> domainActionIdToLinkedActionsIdMap;
		/// <summary>
		/// Guards only the two counter increments; the maps themselves are not locked.
		/// </summary>
		private readonly object sequenceSync = new object();

		public ActionMessageLog()
		{
			domainIdToSequenceId = new Dictionary<int, int>();
			tvFeedIdToSequenceId = new Dictionary<int, int>();
			sequenceIdToMessage = new SortedList<int, ActionMessage>();
			domainActionIdToLinkedActionsIdMap = new Dictionary<int, HashSet<int>>();
			Clear();
		}

		private int GetNewTvFeedId()
		{
			lock (sequenceSync)
			{
				var id = LastTvFeedId + 1;
				LastTvFeedId = id;
				return id;
			}
		}

		private int GetNewSequenceId()
		{
			lock (sequenceSync)
			{
				var id = LastSequenceId + 1;
				LastSequenceId = id;
				return id;
			}
		}

		public void Clear()
		{
			LastTvFeedId = 0;
			LastSequenceId = 0;
			domainIdToSequenceId.Clear();
			sequenceIdToMessage.Clear();
			tvFeedIdToSequenceId.Clear();
			domainActionIdToLinkedActionsIdMap.Clear();
		}

		/// <summary>
		/// The sequence id is taken and stored first, so administrative messages get one too; only
		/// non-administrative messages enter the feed-number map.
		/// </summary>
		public void AddMessage(ActionMessage message, int? domainActionId = null)
		{
			var sequenceId = GetNewSequenceId();
			message.MessageId = sequenceId;
			sequenceIdToMessage.Add(sequenceId, message);

			if (!message.IsAdministrativeAction)
			{
				// A nonzero ActionNumber is kept as given and does not advance LastTvFeedId; a
				// repeated number repoints its map entry to this newer message.
				if (message.ActionNumber == 0)
				{
					var tvFeedId = GetNewTvFeedId();
					message.ActionNumber = tvFeedId;
				}
				tvFeedIdToSequenceId[message.ActionNumber] = sequenceId;
			}

			if (!domainActionId.HasValue)
			{
				return;
			}
			domainIdToSequenceId[domainActionId.Value] = sequenceId;
			message.ActionDomainId = domainActionId.Value;
		}

		public void AddLinkedMessage(ActionMessage message, int? domainActionId, ActionMessage parentMessage)
		{
			AddMessage(message, domainActionId);
			// mapping TEAM/PLAYER action to another TEAM action(like FOUL/TIMEOUT)
			if (parentMessage != null && domainActionId.HasValue)
			{
				AddLinkedActionToMap(parentMessage.ActionDomainId, domainActionId.Value);
			}
		}

		public ActionMessage GetCloneMessageByTvFeedActionId(int tvFeedActionId)
		{
			if (!tvFeedIdToSequenceId.TryGetValue(tvFeedActionId, out var sequenceId))
			{
				return null;
			}

			return sequenceIdToMessage[sequenceId].Clone();
		}

		public ActionMessage GetCloneMessageByDomainId(int domainId)
		{
			if (!domainIdToSequenceId.TryGetValue(domainId, out var sequenceId))
			{
				return null;
			}

			return sequenceIdToMessage[sequenceId].Clone();
		}

		/// <summary>
		/// Returns clones of the messages whose sequence id is above the argument, in sequence
		/// order. For example, LastSequenceId 5 and argument 2 give sequences 3, 4 and 5 at indexes
		/// 0 to 2. A negative argument is read as 0, returning the whole log, and an argument at or
		/// past LastSequenceId gives an empty array.
		/// </summary>
		public ActionMessage[] GetCloneMessages(int fromSequenceIdExclusive)
		{
			if (fromSequenceIdExclusive < 0)
			{
				fromSequenceIdExclusive = 0;
			}
			var needToSend = LastSequenceId - fromSequenceIdExclusive;
			if (needToSend < 0)
			{
				return new ActionMessage[0];
			}

			var messagesToPublish = new ActionMessage[needToSend];
			for (var i = fromSequenceIdExclusive + 1; i <= LastSequenceId; i++)
			{
				var dest = i - fromSequenceIdExclusive - 1;
				messagesToPublish[dest] = sequenceIdToMessage[i].Clone();
			}
			return messagesToPublish;
		}

		/// <summary>
		/// Order follows HashSet enumeration, which is not defined, and an unknown parent gives an
		/// empty array.
		/// </summary>
		public ActionMessage[] GetLinkedActionMessages(int domainId)
		{
			var clonedLinkedMessages = new List<ActionMessage>();
			if (!domainActionIdToLinkedActionsIdMap.TryGetValue(domainId, out var linkedActionIds))
			{
				return clonedLinkedMessages.ToArray();
			}

			foreach (var linkedActionId in linkedActionIds)
			{
				clonedLinkedMessages.Add(GetCloneMessageByDomainId(linkedActionId));
			}

			return clonedLinkedMessages.ToArray();
		}

		private void AddLinkedActionToMap(int masterActionId, int linkedActionId)
		{
			if (domainActionIdToLinkedActionsIdMap.TryGetValue(masterActionId, out HashSet<int> existingIds))
			{
				existingIds.Add(linkedActionId);
			}
			else
			{
				domainActionIdToLinkedActionsIdMap[masterActionId] = new HashSet<int> {linkedActionId};
			}
		}

		/// <summary>
		/// Removes the id from every parent's set but leaves parent keys, empty sets and the logged
		/// message in place.
		/// </summary>
		public void DeleteLinkedActionIdFromChildMap(int domainId)
		{
			foreach (var childRelatedMapItem in domainActionIdToLinkedActionsIdMap.Values)
			{
				var removableIdSet = new List<int>();
				foreach (var existingId in childRelatedMapItem)
				{
					if (domainId == existingId)
					{
						removableIdSet.Add(existingId);
					}
				}

				foreach (var idToRemove in removableIdSet)
				{
					childRelatedMapItem.Remove(idToRemove);
				}
			}
		}
	}
}
