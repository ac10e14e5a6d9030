// Stand-in for DOTween (DG.Tweening), the tweening library: only the calls the game makes. Tweens
// run on the engine stand-in's frames, in scaled time unless SetUpdate(true).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening {
	public enum LogBehaviour { Default, Verbose, ErrorsOnly }

	public interface IDOTweenInit {
		IDOTweenInit SetCapacity (int tweenersCapacity, int sequencesCapacity);
	}

	public static class DOTween {
		class Settings : IDOTweenInit {
			public IDOTweenInit SetCapacity (int tweenersCapacity, int sequencesCapacity) => this;
		}
		public static IDOTweenInit Init (bool? recycleAllByDefault = null, bool? useSafeMode = null, LogBehaviour? logBehaviour = null) => new Settings ();
	}

	public class Tween {
		internal Transform target;
		internal float duration, elapsed;
		internal bool unscaled, killed, started;
		internal Action begin;
		internal Action<float> apply;

		/// <summary>With true the tween runs in unscaled time, so it plays while time is stopped.</summary>
		public Tween SetUpdate (bool isIndependentUpdate) {
			unscaled = isIndependentUpdate;
			return this;
		}

		internal static readonly List<Tween> running = new List<Tween> ();

		internal Tween Run () {
			running.Add (this);
			Engine.tickers.Add (Tick);
			return this;
		}

		bool Tick () {
			if (killed || !target) {
				running.Remove (this);
				return false;
			}
			if (!started) {
				started = true;
				begin ();
			}
			elapsed += unscaled ? Time.unscaledDeltaTime : Time.deltaTime;
			float t = duration <= 0 ? 1 : Mathf.Clamp01 (elapsed / duration);
			apply (t);
			if (t < 1) return true;
			running.Remove (this);
			return false;
		}
	}

	public static class ShortcutExtensions {
		public static Tween DOMoveX (this Transform target, float endValue, float duration) => DOMove (target, 0, endValue, duration);
		public static Tween DOMoveY (this Transform target, float endValue, float duration) => DOMove (target, 1, endValue, duration);

		/// <summary>Moves one world axis of the position there over the duration.</summary>
		static Tween DOMove (Transform target, int axis, float endValue, float duration) {
			float from = 0;
			return new Tween { target = target, duration = duration, begin = () => from = target.position[axis],
				apply = t => {
					Vector3 position = target.position;
					position[axis] = from + (endValue - from) * t;
					target.position = position;
				} }.Run ();
		}

		/// <summary>Moves the local position to endValue in numJumps hops of jumpPower height.</summary>
		public static Tween DOLocalJump (this Transform target, Vector3 endValue, float jumpPower, int numJumps, float duration) {
			Vector3 from = Vector3.zero;
			return new Tween { target = target, duration = duration, begin = () => from = target.localPosition,
				apply = t => target.localPosition = Vector3.LerpUnclamped (from, endValue, t)
					+ Vector3.up * (jumpPower * Mathf.Abs (Mathf.Sin (Mathf.PI * numJumps * t))) }.Run ();
		}

		/// <summary>Shakes the scale and leaves it as it was.</summary>
		public static Tween DOShakeScale (this Transform target, float duration, float strength, int vibrato, float randomness, bool fadeOut) {
			Vector3 from = Vector3.zero;
			return new Tween { target = target, duration = duration, begin = () => from = target.localScale,
				apply = t => target.localScale = t >= 1 ? from
					: from + Vector3.one * (strength * (fadeOut ? 1 - t : 1) * Mathf.Sin (2 * Mathf.PI * vibrato * duration * t)) }.Run ();
		}

		/// <summary>Stops the object's running tweens where they are.</summary>
		public static int DOKill (this Transform target, bool complete = false) {
			int killed = 0;
			foreach (Tween tween in Tween.running.ToArray ()) {
				if (tween.target == target) {
					tween.killed = true;
					Tween.running.Remove (tween);
					killed++;
				}
			}
			return killed;
		}
	}
}
