// Replacement for DOTween (DG.Tweening), the members the game calls: tweens of a Transform's
// local position and scale and a camera shake, advanced each frame by a hidden component as
// DOTween's own, with delay, ease and a completion callback. Written from its callers.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

namespace DG.Tweening
{
	/// <summary>
	/// This stub has nine eases; DOTween has many more, such as the Elastic and Bounce families.
	/// </summary>
	public enum Ease { Unset, Linear, InSine, OutSine, InOutSine, InQuad, OutQuad, InOutQuad, OutBack }

	public delegate void TweenCallback();

	public class Tweener
	{
		readonly Object target;
		readonly float duration;
		readonly Func<Action<float>> begin;
		Action<float> apply;
		float delay, elapsed;
		Ease ease = Ease.OutQuad;
		TweenCallback onComplete;

		internal Tweener(Object target, float duration, Func<Action<float>> begin)
		{
			this.target = target;
			this.duration = duration;
			this.begin = begin;
			DOTweenComponent.Add(this);
		}

		public Tweener SetDelay(float delay) { this.delay = delay; return this; }
		public Tweener SetEase(Ease ease) { this.ease = ease; return this; }
		public Tweener OnComplete(TweenCallback action) { onComplete = action; return this; }

		/// <summary>Advances by dt; false once finished or once its target is gone.</summary>
		internal bool Advance(float dt)
		{
			if (!target) return false;
			elapsed += dt;
			if (elapsed < delay) return true;
			apply ??= begin();
			float t = duration <= 0 ? 1 : Math.Min(1, (elapsed - delay) / duration);
			apply(Evaluate(ease, t));
			if (t < 1) return true;
			onComplete?.Invoke();
			return false;
		}

		static float Evaluate(Ease ease, float t)
		{
			switch (ease)
			{
				case Ease.Linear: return t;
				case Ease.InSine: return 1 - (float)Math.Cos(t * Math.PI / 2);
				case Ease.OutSine: return (float)Math.Sin(t * Math.PI / 2);
				case Ease.InOutSine: return (float)(1 - Math.Cos(t * Math.PI)) / 2;
				case Ease.InQuad: return t * t;
				case Ease.InOutQuad: return t < 0.5f ? 2 * t * t : 1 - 2 * (1 - t) * (1 - t);
				case Ease.OutBack: float s = 1.70158f, u = t - 1; return 1 + u * u * ((s + 1) * u + s);
				default: return t * (2 - t);
			}
		}
	}

	/// <summary>The hidden object that runs the tweens each frame.</summary>
	public class DOTweenComponent : MonoBehaviour
	{
		static DOTweenComponent instance;
		readonly List<Tweener> tweens = new List<Tweener>();

		internal static void Add(Tweener tween)
		{
			if (!instance)
			{
				var go = new GameObject("[DOTween]");
				DontDestroyOnLoad(go);
				instance = go.AddComponent<DOTweenComponent>();
			}
			instance.tweens.Add(tween);
		}

		void Update()
		{
			foreach (var tween in tweens.ToList())
				if (!tween.Advance(Time.deltaTime)) tweens.Remove(tween);
		}
	}

	public static class ShortcutExtensions
	{
		static Tweener Move(Transform t, float duration, Func<Vector3, Vector3> end) =>
			new Tweener(t, duration, () =>
			{
				Vector3 from = t.localPosition, to = end(from);
				return k => t.localPosition = from + (to - from) * k;
			});

		static Tweener Scale(Transform t, float duration, Func<Vector3, Vector3> end) =>
			new Tweener(t, duration, () =>
			{
				Vector3 from = t.localScale, to = end(from);
				return k => t.localScale = from + (to - from) * k;
			});

		/// <summary>
		/// snapping is ignored here and in the X and Y variants, while DOTween rounds the tweened
		/// values to whole numbers when it is true.
		/// </summary>
		public static Tweener DOLocalMove(this Transform t, Vector3 endValue, float duration, bool snapping = false) =>
			Move(t, duration, from => endValue);

		public static Tweener DOLocalMoveX(this Transform t, float endValue, float duration, bool snapping = false) =>
			Move(t, duration, from => new Vector3(endValue, from.y, from.z));

		public static Tweener DOLocalMoveY(this Transform t, float endValue, float duration, bool snapping = false) =>
			Move(t, duration, from => new Vector3(from.x, endValue, from.z));

		public static Tweener DOScale(this Transform t, float endValue, float duration) =>
			Scale(t, duration, from => new Vector3(endValue, endValue, endValue));

		public static Tweener DOScaleY(this Transform t, float endValue, float duration) =>
			Scale(t, duration, from => new Vector3(from.x, endValue, from.z));

		/// <summary>Random offsets up to strength that die down over the duration, then back to the start.</summary>
		public static Tweener DOShakePosition(this Camera camera, float duration, float strength = 3, int vibrato = 10, float randomness = 90, bool fadeOut = true)
		{
			// vibrato and randomness are ignored in this stub, which draws a new random x and y
			// offset every frame; DOTween uses vibrato for how many times it shakes and randomness
			// for how far the direction varies.
			var t = camera.transform;
			return new Tweener(t, duration, () =>
			{
				var from = t.localPosition;
				return k => t.localPosition = k >= 1 ? from
					: from + new Vector3(Random.Range(-1f, 1f), Random.Range(-1f, 1f)) * strength * (fadeOut ? 1 - k : 1);
			}).SetEase(Ease.Linear);
		}
	}
}
