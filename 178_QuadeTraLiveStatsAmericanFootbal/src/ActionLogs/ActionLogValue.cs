/*
 * Keeps, for one fixture, the ordered log of game actions, plays and drives in Guid-keyed lists,
 * plus a PlaySandbox where a play being inserted or replacing another is built apart from the
 * committed lists. Lookups search the committed action list first and then the sandbox. Methods
 * that take a play or action route to the sandbox whenever the play id equals
 * PlaySandbox.NewPlayId. MoveSandboxPlay copies the sandbox play and its actions into the
 * committed lists after the anchors the sandbox recorded. Other helpers derive players, yard
 * lines, default snap players and clock times from neighbouring actions or plays.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs.Actions;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Services;
using QuadeTra.LiveStats.Aggregation;
using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs
{
    public class ActionLogValue : AggregatedValueBase
    {
        /// <summary>
        /// Committed actions in log order; Previous/Next navigation and anchored insertion depend
        /// on this order, so position is meaningful and not just membership.
        /// </summary>
        private readonly KeyedList<Guid, GameAction> _actions = new KeyedList<Guid, GameAction>();
        private readonly KeyedList<Guid, Play> _plays = new KeyedList<Guid, Play>();
        private readonly KeyedList<Guid, Drive> _drives = new KeyedList<Guid, Drive>();

        /// <summary>
        /// Holds the new play, its id, its actions and the anchors it will be placed after; none of
        /// these enter _plays or _actions until MoveSandboxPlay.
        /// </summary>
        public PlaySandbox PlaySandbox { get; } = new PlaySandbox();

        public ActionLogValue(string fixtureId)
        {
            FixtureId = fixtureId;
            // The constructor and StartRebootstrapping share Initialize, so both start from three
            // empty lists.
            Initialize();
        }

        public override void StartRebootstrapping()
        {
            base.StartRebootstrapping();
            // Runs after the base reset so the log can be rebuilt from scratch; PlaySandbox is not
            // touched here.
            Initialize();
        }

        private void Initialize()
        {
            _actions.Clear();
            _plays.Clear();
            _drives.Clear();
        }

        internal GameAction[] GetGameActions()
        {
            return _actions.ToArray();
        }

        internal PlayGameAction[] GetPlayActions(Guid playId)
        {
            // The sandbox play's actions are not in _actions yet, so for that id the sandbox list
            // is returned instead of filtering the committed list.
            return playId != PlaySandbox.NewPlayId
                ? _actions.OfType<PlayGameAction>().Where(x => x.PlayId == playId).ToArray()
                : PlaySandbox.Actions.ToArray();
        }

        internal GameAction[] GetDriveActions(Guid driveId)
        {
            return _actions.Where(x => x.DriveId == driveId).ToArray();
        }

        public GameAction GetGameAction(Guid id)
        {
            // Throws KeyNotFoundException only when the id is in neither the committed list nor
            // the sandbox, because the cast to GameAction itself never yields null.
            return GetGameActionOrDefault<GameAction>(id) ?? throw new KeyNotFoundException();
        }
        public T GetGameAction<T>(Guid id) where T : GameAction
        {
            // The direct cast throws InvalidCastException for an action of another type, whereas
            // GetGameActionOrDefault<T> returns null in that case.
            return (T) GetGameAction(id);
        }

        public T GetGameActionOrDefault<T>(Guid id) where T : GameAction
        {
            // Committed actions are checked first, so an id found there wins over the sandbox.
            if (_actions.TryGetItem(id, out var action))
            {
                return action as T;
            }

            if (PlaySandbox.Actions.TryGetItem(id, out var pbpAction))
            {
                return pbpAction as T;
            }

            return null;
        }

        // returns previously inserted action based on current action. This method should be used for
        // finding relatives around normal actions. But not for finding previous to a play action.
        public T GetPreviousGameActionOrDefault<T>(Guid gameActionId) where T : GameAction
        {
            // Throws for an unknown id; the neighbour is then taken from the same list that holds
            // the action, so a sandbox action never sees a committed action as its predecessor.
            var action = GetGameAction(gameActionId);
            return (IsSandboxPlayAction(action)
                ? PlaySandbox.Actions.Previous(gameActionId)
                : _actions.Previous(gameActionId)) as T;
        }

        public T GetNextActionOfPlayOrDefault<T>(Guid playId, Guid gameActionId) where T : PlayGameAction
        {
            if (playId == PlaySandbox.NewPlayId)
            {
                // In the sandbox every action belongs to the new play, so the next entry needs no
                // play check.
                return PlaySandbox.Actions.Next(gameActionId) as T;
            }
            
            var action = _actions.Next(gameActionId);
            // In the committed log the next action ends the play when it is not a play action or
            // belongs to another play; null is returned then.
            if (action is PlayGameAction pga && pga.PlayId == playId)
            {
                return action as T;
            }

            return null;
        }

        public bool TryGetPreviousActionOfPlay<T>(Guid playId, Guid gameActionId, out T previousAction) where T : PlayGameAction
        {
            if (playId == PlaySandbox.NewPlayId)
            {
                // Returns true even when Previous yields nothing or an action of another type, so
                // callers must still test previousAction for null.
                previousAction = PlaySandbox.Actions.Previous(gameActionId) as T;
                return true;
            }
            
            previousAction = _actions.Previous(gameActionId) as PlayGameAction as T;
            // On false, previousAction may still hold a neighbour of another play, so callers
            // should rely only on the return value.
            if (previousAction is PlayGameAction pga && pga.PlayId == playId)
            {
                return true;
            }
            return false;
        }
        
        public IEnumerable<Play> GetDrivePlays(Guid driveId)
        {
            // Only committed plays are searched; a sandbox play of that drive is not included.
            return _plays.Where(x => x.DriveId == driveId);
        }

        internal IEnumerable<Play> GetPlays()
        {
            return _plays;
        }

        internal KeyedList<Guid, Drive> GetDrives()
        {
            return _drives;
        }

        internal Play GetLastPlayOrDefault()
        {
            return _plays.Last;
        }

        internal void AddDriveAfter(Guid? previousDriveId, Drive drive)
        {
            Guard.ArgumentNotNull(drive, nameof(drive));

            // A null previousDriveId places the drive at the start of the list.
            if (previousDriveId.HasValue)
            {
                _drives.AddAfter(previousDriveId.Value, drive);
            }
            else
            {
                _drives.AddFirst(drive);
            }
        }

        internal Drive GetDrive(Guid driveId)
        {
            return _drives[driveId];
        }

        internal Drive GetDriveOrDefault(Guid driveId)
        {
            // Returns null for an unknown id, unlike GetDrive, which goes through the indexer.
            return _drives.FirstOrDefault(x => x.Id == driveId);
        }

        internal Drive GetLastDriveOrDefault()
        {
            return _drives.LastOrDefault();
        }

        internal Drive GetPreviousDrive(Guid driveId)
        {
            return _drives.Previous(driveId);
        }

        public bool GetNextDriveOrDefault(Guid driveId, out Drive drive)
        {
            drive = _drives.Next(driveId);
            return drive != null;
        }

        public void AddGameActionAfter(Guid previousActionId, GameAction gameAction)
        {
            Guard.ArgumentNotNull(gameAction, nameof(gameAction));

            // An action is routed by its PlayId: one belonging to the sandbox play goes to the
            // sandbox list, every other action goes to the committed log.
            if (IsSandboxPlayAction(gameAction))
            {
                InsertSandboxAction(previousActionId, (PlayGameAction)gameAction);
            }
            else
            {
                InsertGameAction(previousActionId,gameAction);
            }
        }

        public void AddGameAction(GameAction gameAction)
        {
            // Appends at the end of the committed log with no anchor and without sandbox routing.
            _actions.Add(gameAction);
        }

        private void InsertGameAction(Guid previousActionId, GameAction gameAction)
        {
            // With no anchor (the default Guid) the action goes to the head of the log.
            if (previousActionId == default)
            {
                _actions.AddFirst(gameAction);
            }
            else
            {
                _actions.AddAfter(previousActionId, gameAction);
            }
        }

        private void InsertSandboxAction(Guid previousActionId, PlayGameAction playAction)
        {
            if (previousActionId == default)
            {
                PlaySandbox.Actions.AddFirst(playAction);
                return;
            }

            // The anchor may be a committed action the new play follows; such an anchor is not in
            // the sandbox, so the action is appended to the sandbox's end.
            if (PlaySandbox.Actions.Contains(previousActionId))
            {
                PlaySandbox.Actions.AddAfter(previousActionId, playAction);
            }
            else
            {
                PlaySandbox.Actions.Add(playAction);
            }
        }

        public void AddPlayAfter(Guid? previousPlayId, Play play)
        {
            Guard.ArgumentNotNull(play, nameof(play));

            if (previousPlayId.HasValue)
            {
                _plays.AddAfter(previousPlayId.Value, play);
            }
            else
            {
                _plays.AddFirst(play);
            }
        }

        public Play GetPreviousPlay(Guid currentPlayId)
        {
            return _plays.Previous(currentPlayId);
        }

        public bool TryGetPreviousPlay(Guid currentPlayId, out Play play)
        {
            // Checking membership first means an unknown id yields false instead of reaching
            // Previous.
            var currentPlayIdExist = _plays.Contains(currentPlayId);
            play = currentPlayIdExist
                ? _plays.Previous(currentPlayId)
                : null;

            return play != null;
        }

        public Play GetNextPlay(Guid currentPlayId)
        {
            return _plays.Next(currentPlayId);
        }

        public Play GetPlay(Guid playId)
        {
            // Throws when the id is neither a committed play nor the sandbox play.
            return GetPlayOrDefault(playId) ?? throw new InvalidOperationException();
        }
        
        public Play GetPlayOrDefault(Guid playId)
        {
            if (_plays.TryGetItem(playId, out var play))
            {
                return play;
            }

            return PlaySandbox.NewPlayId == playId ? PlaySandbox.NewPlay : null;
        }
        
        public void DeleteAction(GameAction gameAction)
        {
            if (IsSandboxPlayAction(gameAction))
            {
                PlaySandbox.Actions.Remove(gameAction.Id);
            }
            else
            {
                _actions.Remove(gameAction.Id);
            }
        }

        public void DeletePlay(Guid playId)
        {
            _plays.Remove(playId);
            
            // GetPlayActions returns an array snapshot, so the loop is not affected by the
            // removals, and DeleteAction sends each action to the list that holds it.
            GetPlayActions(playId).ForEach(DeleteAction);
            
            // Deleting the play that the sandbox is replacing also drops that replacement.
            if (PlaySandbox.ReplacedPlayId == playId)
            {
                PlaySandbox.ClearReplacementPlay();
            }
        }

        public void DeleteDrive(Guid driveId)
        {
            _drives.Remove(driveId);
            // The matching plays are copied to an array first, because DeletePlay removes from
            // _plays while the loop runs; each DeletePlay also removes that play's actions.
            _plays.Where(x => x.DriveId == driveId).ToArray().ForEach(x => DeletePlay(x.Id));
        }

        internal bool DoesReturnInheritYardLine(GameAction gameAction)
        {
            // An interception or a recovery is the action a return follows, so the return starts
            // from that action's yard line.
            return IsPassIntercepted(gameAction)
                   || gameAction.Type == ActionType.Recover;
        }

        private bool IsPassIntercepted(GameAction gameAction)
        {
            return gameAction is PassAction action && action.Result == PassResult.Intercepted;
        }

        internal PlayerOrTeam GetPreviousPlayerOrTeamForReturn(Guid previousActionId)
        {
            var previousAction = GetGameAction<GameAction>(previousActionId);
            if (previousAction is PassAction passAction && passAction.Result == PassResult.Intercepted)
            {
                return new PlayerOrTeam(passAction.InterceptedByPlayerId, false);
            }

            // A recovery credited only to a team gives no player, and the method returns null.
            if (previousAction is RecoverAction recoverAction && recoverAction.PlayerOrTeam?.IsPlayer() == true)
            {
                return recoverAction.PlayerOrTeam;
            }

            return null;
        }

        internal PlayerOrTeam GetPlayerOrTeamForSafety(Guid safetyId)
        {
            // The scorer is taken from the action before the safety: the tackler of an unassisted
            // tackle, or the sacker of an unassisted sack; otherwise the PlayerOrTeam has no
            // player.
            var previousAction = GetPreviousGameActionOrDefault<GameAction>(safetyId);
            if(previousAction is TackleAction tackle && !tackle.IsAssisted())
            {
                return new PlayerOrTeam(tackle.Tackler?.PlayerId);
            }
            if(previousAction is PassAction pass && pass.SackAssistedByPlayerId == null)
            {
                return new PlayerOrTeam(pass.SackedByPlayerId);
            }
            return new PlayerOrTeam(null);
        }

        /// <summary>
        /// The touchdown goes to the player who had the ball in the action before it: the receiver
        /// of a completed pass, the interceptor of an intercepted one, or the player of any other
        /// action by the scoring team. Otherwise no player is known.
        /// </summary>
        internal PlayerOrTeam GetPlayerOrTeamForTouchdown(Guid previousActionId, TeamId teamId)
        {
            // The OrDefault lookup lets an unknown id fall through to null instead of throwing.
            var previousAction = GetGameActionOrDefault<GameAction>(previousActionId);
            if (previousAction is PassAction pass)
            {
                if (pass.Result == PassResult.Complete && pass.TeamId == teamId)
                {
                    return new PlayerOrTeam(pass.ReceiverId);
                }

                // A pass thrown by the other team and intercepted credits the interceptor; any
                // other pass result gives null without checking the remaining action kinds.
                return pass.Result == PassResult.Intercepted && pass.TeamId != teamId
                    ? new PlayerOrTeam(pass.InterceptedByPlayerId)
                    : null;
            }

            // The action must report the scoring team; an action without a team gives null,
            // because the null-conditional result does not equal teamId.
            if (previousAction is IActionWithPlayer withPlayer && (previousAction as IActionWithTeam)?.GetTeam() == teamId)
            {
                return withPlayer.PlayerOrTeam;
            }

            return null;
        }

        internal YardLine GetPreviousActionYardLine(Guid previousActionId)
        {
            var previousAction = GetGameAction<GameAction>(previousActionId);
            // Only an intercepted pass or a recovery gives a yard line; every other action returns
            // null.
            if (previousAction is PassAction pass && pass.Result == PassResult.Intercepted)
            {
                return pass.YardLine;
            }

            if (previousAction is RecoverAction recover)
            {
                return recover.YardLine;
            }

            return null;
        }

        public GameAction[] UpdateInheritablePlayer(Guid playId, Guid gameActionId, TeamId? expectedTeamId, PlayerOrTeam playerOrTeam)
        {
            // With no expected team nothing is changed and an empty array is returned.
            if (expectedTeamId == null)
            {
                return Array.Empty<GameAction>();
            }

            // A set, so each updated action is returned once.
            var result = new HashSet<GameAction>();
            // Walks forward through the play from gameActionId while actions implement
            // IActionWithInheritablePlayer; the end of the play gives null, which fails that
            // check. Example: after A come B and C of the expected team, then D of another team,
            // so B and C get playerOrTeam and D stops the walk.
            for (var action = GetNextActionOfPlayOrDefault<PlayGameAction>(playId, gameActionId);
                action is IActionWithInheritablePlayer;
                action = GetNextActionOfPlayOrDefault<PlayGameAction>(playId, action.Id))
            {
                if (action is IActionWithTeam actionWithTeam && actionWithTeam.GetTeam() != expectedTeamId)
                {
                    break;
                }

                if (action is IActionWithPlayer actionWithPlayer)
                {
                    actionWithPlayer.PlayerOrTeam = playerOrTeam;
                    result.Add(action);
                }
            }

            return result.ToArray();
        }

        public void StartPlayReplacement(
            Guid originalPlayId,
            Guid newPlayId,
            Guid driveId,
            Guid? afterPlayId,
            Guid afterActionId)
        {
            PlaySandbox.StartPlayReplacement(originalPlayId, newPlayId, driveId, afterPlayId, afterActionId);
        }

        public void StartPlayInsertion(Guid newPlayId, Guid driveId, Guid? afterPlayId, Guid afterActionId)
        {
            PlaySandbox.StartPlayInsertion(newPlayId, driveId, afterPlayId, afterActionId);
        }

        public void SetSandboxPlay(Play newPlay)
        {
            PlaySandbox.SetPlay(newPlay);
        }

        public bool IsSandboxPlay(Guid playId)
        {
            return PlaySandbox.NewPlayId == playId;
        }

        private bool IsSandboxPlayAction(GameAction gameAction)
        {
            return gameAction is PlayGameAction playAction && playAction.PlayId == PlaySandbox.NewPlayId;
        }

        public bool IsReplacedPlay(Guid playId)
        {
            return PlaySandbox.ReplacedPlayId == playId;
        }

        public void MoveSandboxPlay()
        {
            var play = PlaySandbox.NewPlay;
            // The play goes after AfterPlayId when one is set, otherwise at the start of the play
            // list.
            if (PlaySandbox.AfterPlayId.HasValue)
            {
                _plays.AddAfter(PlaySandbox.AfterPlayId.Value, play);
            }
            else
            {
                _plays.AddFirst(play);
            }

            // AfterActionId must be set, since Value throws when it is empty.
            var previousActionId = PlaySandbox.AfterActionId.Value;
            foreach (var playAction in PlaySandbox.GetActions())
            {
                // Each action is inserted after the one before it, keeping sandbox order: with
                // anchor X and actions a1, a2 the log reads X, a1, a2.
                InsertGameAction(previousActionId, playAction);
                previousActionId = playAction.Id;
            }
        }


        public DefaultSnapPlayers GetDefaultSnapPlayers(Play play)
        {
            var previousPlay = play;
            // A play not in the committed list, such as the sandbox play, gets empty defaults.
            if(!_plays.Contains(play.Id))
            {
                return new DefaultSnapPlayers();
            }
            
            // Walks back to the nearest earlier play with the same PlayType and TeamId. Example:
            // plays P1 (run, home), P2 (kick, away), P3 (run, home) give P1 for P3.
            do
            {
                previousPlay = _plays.Previous(previousPlay.Id);
            } while(previousPlay != null && (previousPlay.PlayType != play.PlayType || previousPlay.TeamId != play.TeamId));

            if (previousPlay == null)
            {
                return new DefaultSnapPlayers();
            }

            var snapAction = GetPlayActions(previousPlay.Id).FirstOrDefault(x => x.Type == ActionType.Snap);
            if (snapAction != null)
            {
                // Defaults come from the snap action of that earlier play, interpreted for the
                // current play type.
                return DefaultPlayersService.GetDefaultSnapPlayers((SnapAction)snapAction, play.PlayType);
            }

            return new DefaultSnapPlayers();
        }

        /// <returns>Null if not the last play of drive or time to game end could not be deducted</returns>
        public uint? GetSuggestedDriveEndTime(Play play)
        {
            // A play whose end clock is already set needs no suggestion.
            if (play.EndGameClockMs.HasValue)
            {
                return null;
            }

            Play lastPoint;
            // search for first point with the same period
            if (_plays.Contains(play.Id))
            {
                lastPoint = _plays.Previous(play.Id);
            }
            else if (PlaySandbox.NewPlayId == play.Id)
            {
                // A sandbox play is not in the play list yet, so the search starts from the play
                // it will be placed after; with no AfterPlayId there is no earlier play.
                lastPoint = PlaySandbox.AfterPlayId.HasValue ? _plays[PlaySandbox.AfterPlayId.Value] : null;
            }
            else
            {
                return null;
            }


            // Walks back through plays of the same period and returns the first end clock found.
            // Example: P1 ends at 300000 ms, P2 has none, current P3, all in one period, so P3 is
            // suggested 300000.
            while (lastPoint != null && lastPoint.Period == play.Period)
            {
                if (lastPoint.EndGameClockMs.HasValue)
                {
                    return lastPoint.EndGameClockMs.Value;
                }

                lastPoint = _plays.Previous(lastPoint.Id);
            }

            // assume the point will last maximum available time in the current period:
            return (uint) (Ruleset.DefaultPeriodLengthMinutes * 60 * 1000);
        }

        public bool HasFlaggedActions()
        {
            // Only committed actions are checked; sandbox actions are not.
            return _actions.Any(action => action.Flags.Any());
        }
    }
}
