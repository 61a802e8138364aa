/*
 * Drives a legacy Unity Animation component through three logical layers: a base action, a looping
 * overlay and a one-shot overlay, each remembering one action ID or -1. Action IDs map to a clip
 * name, a cross-fade length and a priority through a static registry shared by every instance.
 * AddAnimationSeqEntry must fill that registry before actions are played. InitState binds a
 * GameObject and replays any recorded actions. SwitchSequence drives the base layer, and the
 * overlay methods let a new action in only by priority. Update should run every frame so a
 * finished one-shot overlay clears its layer.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Engine
{
	public class AnimationControl
	{
		public const int INVALID_SEQUENCE_ID = -1;

		/// <summary>
		/// These are logical layers: the base layer maps to Unity animation layer 0, and both
		/// overlay layers map to Unity layer 1 (see ActiveSequenceImpl).
		/// </summary>
		public const int LAYER_BASE = 0;
        public const int LAYER_LOOP_OVERLAY = 1;
		public const int LAYER_ONCE_OVERLAY = 2;
		public const int LAYER_COUNT = 3;
		private class AnimationInfo
		{
			public int action = INVALID_SEQUENCE_ID;
			
			public bool IsEmpty()
			{
				return (this.action == INVALID_SEQUENCE_ID);
			}
			
			public void Reset()
			{
				this.action = INVALID_SEQUENCE_ID;
			}
		}

		private class AnimationSeqEntry
		{
			public int actionID;
			public string animationName;
			public float fadeLength;
			public int priority;
		}
		
		/// <summary>
		/// Bone whose subtree the ACT_WOUND clip is limited to through AddMixingTransform.
		/// </summary>
		private const string MIX_BONE_NAME = "Bip01 Spine1";

		/// <summary>
		/// Offset that pairs action IDs: the deactivate methods treat N and N + 10000 as one
		/// action. For example, DeactiveOverlayAnimation(5) clears overlay layers holding 5 or
		/// 10005.
		/// </summary>
		private const int BLEND_ACTION_BEGIN = 10000;

		private Animation _animation = null;
		private Transform _mixTransform = null;
		private AnimationControl.AnimationInfo[] _animationInfo = new AnimationControl.AnimationInfo[LAYER_COUNT];

		public AnimationControl()
		{
			for (int i = 0; i < (int)LAYER_COUNT; ++i)
			{
				this._animationInfo[i] = new AnimationInfo();
			}
		}

		/// <summary>
		/// Shared by all instances and never cleared here.
		/// </summary>
		private static Dictionary<int, AnimationSeqEntry> _animSeqEntry = new Dictionary<int, AnimationSeqEntry>();

		public static void AddAnimationSeqEntry(int actionID, string animationName, float fadeLength, int priority)
		{
			// The first registration of an ID wins; later calls with the same ID change nothing.
			if (_animSeqEntry.ContainsKey(actionID))
			{
				return;
			}
			AnimationSeqEntry entry = new AnimationSeqEntry();
			entry.actionID = actionID;
			entry.animationName = animationName;
			entry.fadeLength = fadeLength;
			entry.priority = priority;
			_animSeqEntry.Add(actionID, entry);
		}

		private static AnimationSeqEntry GetAnimationSeqEntry(int actionID)
		{
			AnimationSeqEntry entry = null;
			_animSeqEntry.TryGetValue(actionID, out entry);
			// Unknown IDs are logged and yield null, which callers treat as nothing to play.
			if (entry == null)
			{
				Module.Log.Error("AnimationControl.GetAnimationSeqEntry no seq:" + actionID);
			}
			return entry;	
		}

        private static int GetAnimationPriority(int actionID)
        {
            // IDs of zero or below, including the empty-layer value -1, rank 0 without a lookup,
            // so an empty layer never blocks a new overlay.
            if (actionID <= 0)
            {
                return 0;
            }
            AnimationSeqEntry entry = GetAnimationSeqEntry(actionID);
            if (entry == null)
            {
                return 0;
            }
            return entry.priority;
        }

		private static string GetAnimationName(int actionID)
		{
			AnimationSeqEntry entry = GetAnimationSeqEntry(actionID);
			// Unknown IDs give an empty name, which makes HasSequence return false.
			if (entry == null)
			{
				return string.Empty;
			}
			return entry.animationName;
		}

		public void Reset()
		{
			// Clears only the recorded action IDs; clips already playing are not stopped.
			foreach (AnimationInfo info in _animationInfo)
			{
                if (info != null)
                {
                    info.Reset();
                }
			}
		}

		private void MixAnimation(string animationName)
		{
			if (this._animation == null)
			{
				return;
			}
			var a = this._animation[animationName];
            if (a == null)
            {
                return;
            }

            // The bone is searched once and cached until the next InitState.
            if (_mixTransform == null)
			{
				this._mixTransform = ObjectHelper.FindTransformInChild(this._animation.transform, MIX_BONE_NAME);
			}

			if (this._mixTransform != null)
			{
				// With its default recursion, AddMixingTransform limits the clip to this bone and
				// everything below it.
				a.AddMixingTransform(this._mixTransform);
			}
		}

		public int GetCurSequence(int layer)
		{
			AnimationControl.AnimationInfo info = this.GetAnimationInfo(layer);
			if (info == null)
			{
				return INVALID_SEQUENCE_ID;
			}

			return info.action;
		}

        private AnimationInfo GetAnimationInfo(int layer)
        {

            // Out-of-range layers are logged and give null, so GetCurSequence reports -1 for them.
            if (layer < 0 || layer >= LAYER_COUNT)
            {
                Module.Log.Error("AnimationControl.GetAnimationInfo index out of range:" + layer);
                return null;
            }

            return _animationInfo[layer];
            
        }

        private float _playSpeed = 1f;
		public void InitState(GameObject go)
		{
            if (go == null)
            {
                return;
            }

			this._animation = go.animation;
			// Cleared so the bone is looked up again in the new object's hierarchy.
			this._mixTransform = null;
			if (this._animation == null)
			{
				// Only logged; the calls below then return early because the component is missing.
				Module.Log.Error("AnimationControl.InitState no animation:" + go.name);
			}

			this.MixAnimation("ACT_WOUND");

			this.UpdatePlaySpeed();
            // Restarts actions recorded before binding, or kept from an earlier object, using Play
            // rather than a cross-fade.
            InitAnimation();
		}
		
		public void SetPlaySpeed(float value)
		{
			// An unchanged value skips walking every AnimationState again.
			if (this._playSpeed == value)
			{
				return;
			}
			
			this._playSpeed = value;
			this.UpdatePlaySpeed();
		}

		private void UpdatePlaySpeed()
		{
			if (this._animation == null)
			{
				return;
			}
			
			// Sets the speed on every state the component holds at this moment.
			foreach(AnimationState animationState in this._animation)
			{
                if (animationState != null)
                {
					animationState.speed = this._playSpeed;
                }
			}
		}

		private void InitAnimation()
		{
			AnimationInfo info = null;
            for (int layer = 0; layer < LAYER_COUNT; layer++)
            {
				info = _animationInfo[layer];
				if (info != null && (!info.IsEmpty()))
				{
					this.ActiveSequenceImpl(layer, true);
				}
            }
		}

		public void SwitchSequence(int actionID)
		{
			// Asking again for the current base action does nothing, so a running cross-fade is
			// not restarted.
			if (this.GetCurSequence(LAYER_BASE) == actionID)
			{
				return;
			}
            ActiveSequence(LAYER_BASE, actionID);
        }

        public void ActiveOnceOverlayAnimation(int action)
        {
            int newPriority = GetAnimationPriority(action);
            int loopOverlayAction = GetCurSequence(LAYER_LOOP_OVERLAY);
            int onceOverlayAction = GetCurSequence(LAYER_ONCE_OVERLAY);

            // A new one-shot must rank at least as high as both overlay actions; a tie lets it
            // through.
            if (newPriority < GetAnimationPriority(loopOverlayAction)
                || newPriority < GetAnimationPriority(onceOverlayAction))
            {
                return;
            }

            ActiveSequence(LAYER_ONCE_OVERLAY, action);
            // The loop overlay's action and its paired ID are then stopped and that layer is
            // cleared. Example: the loop layer holds 12 with priority 1, and a one-shot 30 with
            // priority 2 arrives. Layer 2 takes 30 and cross-fades, then DeactiveSequence(10012,
            // 12) stops clip 12 and resets layer 1.
            if (loopOverlayAction >= 0)
            {
                if (loopOverlayAction >= BLEND_ACTION_BEGIN)
                {
                    DeactiveSequence(loopOverlayAction - BLEND_ACTION_BEGIN, loopOverlayAction);
                }
                else
                {
                    DeactiveSequence(loopOverlayAction + BLEND_ACTION_BEGIN, loopOverlayAction);
                }
            }
        }

        public void ActiveLoopOverlayAnimation(int action)
        {
            int newPriority = GetAnimationPriority(action);
            int loopOverlayAction = GetCurSequence(LAYER_LOOP_OVERLAY);
            int onceOverlayAction = GetCurSequence(LAYER_ONCE_OVERLAY);
            if (newPriority < GetAnimationPriority(loopOverlayAction)
                || newPriority < GetAnimationPriority(onceOverlayAction))
            {
                return;
            }

            ActiveSequence(LAYER_LOOP_OVERLAY, action);
            // Uses the loop action captured before the switch. Only when such an action existed
            // and the new one strictly outranks the one-shot is the one-shot overlay's action
            // passed to DeactiveSequence.
            if (loopOverlayAction >= 0 && newPriority > GetAnimationPriority(onceOverlayAction))
            {
                if (loopOverlayAction >= BLEND_ACTION_BEGIN)
                {
                    DeactiveSequence(onceOverlayAction - BLEND_ACTION_BEGIN, onceOverlayAction);
                }
                else
                {
                    DeactiveSequence(onceOverlayAction + BLEND_ACTION_BEGIN, onceOverlayAction);
                }
            }
        }

        public void DeactiveOverlayAnimation(int action)
        {
            // Clears either overlay layer holding this action or action + 10000.
            DeactiveSequence(action, action + BLEND_ACTION_BEGIN);
        }

        private void ActiveSequence(int layer, int action)
		{
            if (layer < 0 || layer >= LAYER_COUNT)
            {
                return;
            }

			int curActionInLayer = GetCurSequence(layer);
			AnimationControl.AnimationInfo info = this.GetAnimationInfo(layer);
			if (info == null)
			{
				Module.Log.Error("AnimationControl.ActiveSequence index out of range:" + layer);
				return;
			}
			// The layer record is updated before the old clip is stopped; curActionInLayer still
			// holds the previous value for that step.
			info.action = action;

			// Only overlay layers stop their previous clip explicitly; the base layer relies on
			// the cross-fade below to replace it.
			if (layer > 0)
			{
				if (curActionInLayer >= 0)
				{
					this.DeactiveSequenceImpl(curActionInLayer);
				}
			}
			this.ActiveSequenceImpl(layer);
		}
		
		private void ActiveSequenceImpl(int layer, bool immediaFade = false)
		{
			if (this._animation == null)
			{
				return;
			}
			if (layer < 0 || layer >= LAYER_COUNT)
            {
				Module.Log.Error("AnimationControl.ActiveSequenceImpl index out of range:" + layer);
                return;
            }
			// The action is read from the layer record, so callers must set info.action first.
			int action = this.GetCurSequence(layer);
			if (action < 0)
			{
				return;
			}
			AnimationSeqEntry actionSeqEntry = GetAnimationSeqEntry(action);
			if (actionSeqEntry == null)
			{
				return;
			}
            AnimationState animState = _animation[actionSeqEntry.animationName];
            if (null != animState)
            {
                // Play and CrossFade with their default mode stop other states on the same Unity
                // layer. Because both overlays share layer 1, starting one overlay also stops a
                // clip the other overlay started there.
                if (layer == LAYER_BASE)
                {
                    animState.layer = layer;
                }
                else
                {
                    animState.layer = LAYER_LOOP_OVERLAY;
                }
            }
            else
            {
                return;
            }
			// immediaFade is set when replaying after InitState and starts the clip at once;
			// otherwise the clip blends in over the registered fade length in seconds.
			if (immediaFade)
			{
				this._animation.Play(actionSeqEntry.animationName);
			}
			else
			{
				this._animation.CrossFade(actionSeqEntry.animationName, actionSeqEntry.fadeLength);
			}
		}
		
		private void DeactiveSequenceImpl(int action)
		{
			if (this._animation == null)
			{
				return;
			}
            string animName = GetAnimationName(action);
            // Stops the clip only while it is playing; an unknown ID gives an empty name and is
            // logged by the lookup.
            if (!_animation.IsPlaying(animName))
            {
                return;
            }
            _animation.Stop(animName);
		}
		
		public void DeactiveSequence(int sequenceID1, int sequenceID2)
		{
            // Only the two overlay layers are searched; the base layer is never cleared here.
            for (int layer = (int)LAYER_LOOP_OVERLAY; layer < (int)LAYER_COUNT; layer++)
            {
                AnimationInfo animInfo = GetAnimationInfo(layer);
                if (animInfo != null)
                {
                    if (animInfo.action == sequenceID1 || animInfo.action == sequenceID2)
                        {
                            DeactiveSequenceImpl(animInfo.action);
                            animInfo.Reset();
                        }
                    }
                }
            }

		public bool HasSequence(int actionID)
		{
			if (this._animation == null)
			{
				return false;
			}
			string animationName = AnimationControl.GetAnimationName(actionID);
			// True only when a component is bound, the ID is registered with a non-empty clip
			// name, and the component holds a state by that name.
			if (string.IsNullOrEmpty(animationName))
			{
				return false;
			}
			
			return (this._animation[animationName] != null);
		}
		
		public void Update(float frameTime)
        {
            if (_animationInfo != null && null != this._animation)
			{
				int actionID = this.GetCurSequence(LAYER_ONCE_OVERLAY);
				if (actionID >= 0)
				{
					string animationName = GetAnimationName(actionID);
					// A one-shot overlay whose clip has ended gets its layer cleared, which lets
					// lower-priority overlays in again.
					if (!this._animation.IsPlaying(animationName))
					{
						AnimationInfo info = this.GetAnimationInfo(LAYER_ONCE_OVERLAY);
						if (info != null)
						{
							info.Reset();
						}
					}
                }
			}
		}
    }
}
