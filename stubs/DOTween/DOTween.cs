// Stand-in for the outside tweening package the game calls as DG.Tweening: a small working tween engine written from the
// game's calls. Every tween is one Tweener driven by a 0..1 progress; a hidden DontDestroyOnLoad component ticks them.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening.Core.Enums;

namespace DG.Tweening.Core.Enums
{
	/// <summary>Which clock a tween runs on.</summary>
	public enum TimeSource { Scaled, Unscaled }
}

namespace DG.Tweening
{
	public delegate void TweenCallback();
	public delegate T DOGetter<out T>();
	public delegate void DOSetter<in T>(T value);

	public enum Ease { Linear, InOutSine, OutQuad, InOutQuad, OutQuint, InBounce, OutBounce }
	public enum LoopType { Restart, Yoyo, Incremental }
	public enum RotateMode { Fast, FastBeyond360 }
	public enum ScrambleMode { None, Uppercase, Custom }

	/// <summary>One running tween: init() reads the start value on the first tick and returns the apply-callback, which
	/// gets the eased progress (0 = start, 1 = end; Incremental loops add the loop index).</summary>
	public class Tweener
	{
		internal object target, guard;
		internal Func<Action<float>> init;
		Action<float> apply;
		internal float duration, elapsed;
		internal int loops = 1;
		internal LoopType loopType;
		internal Ease ease = Ease.OutQuad;
		internal TweenCallback onComplete;
		internal TimeSource time;
		internal bool dead;

		internal void Tick(float dt)
		{
			if (guard is UnityEngine.Object o && !o) { dead = true; return; }
			elapsed += dt;
			bool end = loops > 0 && elapsed >= duration * loops;
			int loop = end ? loops - 1 : duration > 0 ? (int)(elapsed / duration) : 0;
			Apply(loop, end ? 1f : duration > 0 ? elapsed / duration - loop : 1f);
			if (end) Finish();
		}

		internal void Complete()
		{
			if (guard is UnityEngine.Object o && !o) { dead = true; return; }
			// A tween that loops forever (loops -1) is still snapped to its first loop's end and
			// finished here, whereas DOTween's complete has no effect on infinite loops.
			Apply(loops > 0 ? loops - 1 : 0, 1f);
			Finish();
		}

		void Finish() { dead = true; if (onComplete != null) onComplete(); }

		void Apply(int loop, float p)
		{
			if (apply == null) apply = init();
			float e = Eval(ease, loopType == LoopType.Yoyo && loop % 2 == 1 ? 1f - p : p);
			apply(loopType == LoopType.Incremental ? e + loop : e);
		}

		static float Eval(Ease ease, float p)
		{
			switch (ease)
			{
				case Ease.Linear: return p;
				case Ease.InOutSine: return (1f - (float)Math.Cos(Math.PI * p)) / 2f;
				case Ease.InOutQuad: return p < 0.5f ? 2f * p * p : 1f - (2f - 2f * p) * (2f - 2f * p) / 2f;
				case Ease.OutQuint: return 1f - (float)Math.Pow(1f - p, 5);
				case Ease.InBounce: return 1f - Bounce(1f - p);
				case Ease.OutBounce: return Bounce(p);
				default: return 1f - (1f - p) * (1f - p);
			}
		}

		static float Bounce(float p)
		{
			const float n = 7.5625f, d = 2.75f;
			if (p < 1f / d) return n * p * p;
			if (p < 2f / d) { p -= 1.5f / d; return n * p * p + 0.75f; }
			if (p < 2.5f / d) { p -= 2.25f / d; return n * p * p + 0.9375f; }
			p -= 2.625f / d; return n * p * p + 0.984375f;
		}
	}

	/// <summary>The hidden component that ticks all tweens each frame.</summary>
	public class TweenRunner : MonoBehaviour
	{
		void Update() { DOTween.Tick(); }
	}

	public static class DOTween
	{
		/// <summary>When true, tweens made from now on run on unscaled time (they keep moving while the game is paused).</summary>
		public static bool defaultTimeScaleIndependent;
		static readonly List<Tweener> tweens = new List<Tweener>();
		static TweenRunner runner;
		/// <summary>
		/// This generator is seeded with a fixed value, so shake swing sizes and scrambled text
		/// characters follow the same sequence on every run, whereas DOTween's random values differ
		/// between runs.
		/// </summary>
		internal static readonly System.Random rng = new System.Random(7);

		internal static Tweener Add(object target, float duration, Func<Action<float>> init, object guard = null)
		{
			if (!runner)
			{
				tweens.Clear();
				var go = new GameObject("Tween Runner");
				runner = go.AddComponent<TweenRunner>();
				UnityEngine.Object.DontDestroyOnLoad(go);
			}
			var t = new Tweener { target = target, guard = guard ?? target, duration = duration, init = init,
				time = defaultTimeScaleIndependent ? TimeSource.Unscaled : TimeSource.Scaled };
			tweens.Add(t);
			return t;
		}

		internal static void Tick()
		{
			foreach (var t in tweens.ToArray())
				if (!t.dead)
					try { t.Tick(t.time == TimeSource.Unscaled ? Time.unscaledDeltaTime : Time.deltaTime); }
					catch (Exception e) { t.dead = true; Debug.LogWarning("DOTween: tween killed, its target threw: " + e.Message); }
			tweens.RemoveAll(t => t.dead);
		}

		/// <summary>Stops every tween whose target equals targetOrId (complete: jump to the end and call OnComplete first).</summary>
		public static int Kill(object targetOrId, bool complete = false)
		{
			int n = 0;
			foreach (var t in tweens.ToArray())
				if (!t.dead && Equals(t.target, targetOrId))
				{
					n++;
					if (complete) t.Complete();
					t.dead = true;
				}
			tweens.RemoveAll(t => t.dead);
			return n;
		}

		public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
		{
			return Add(null, duration, () => { float s = getter(); return x => setter(s + (endValue - s) * x); }, setter.Target);
		}

		public static Tweener To(DOSetter<float> setter, float startValue, float endValue, float duration)
		{
			return Add(null, duration, () => x => setter(startValue + (endValue - startValue) * x), setter.Target);
		}
	}

	public static class ShortcutExtensions
	{
		internal static float L(float a, float b, float x) { return a + (b - a) * x; }
		internal static Vector3 L(Vector3 a, Vector3 b, float x) { return new Vector3(L(a.x, b.x, x), L(a.y, b.y, x), L(a.z, b.z, x)); }
		static float Near(float a, float b) { return ((b - a) % 360f + 540f) % 360f - 180f; }
		static Vector3 Off(Vector3 a, Vector3 d, float k) { return new Vector3(a.x + d.x * k, a.y + d.y * k, a.z + d.z * k); }

		/// <summary>Decaying oscillation (0 at both ends); randomness (degrees, 0..180) varies each swing's size.</summary>
		static Func<float, float> Shake(int vibrato, float randomness)
		{
			var f = new float[Math.Max(vibrato, 1) + 1];
			for (int i = 0; i < f.Length; i++) f[i] = 1f - (float)DOTween.rng.NextDouble() * Math.Min(randomness, 180f) / 180f;
			return p => p >= 1f ? 0f : (1f - p) * f[(int)(p * (f.Length - 1))] * (float)Math.Sin(p * 2 * Math.PI * Math.Max(vibrato, 1));
		}

		public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
		{
			return DOTween.Add(target, duration, () => { var s = target.localScale; return x => target.localScale = L(s, endValue, x); });
		}

		public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
		{
			return DOTween.Add(target, duration, () =>
			{
				var s = target.eulerAngles;
				var e = mode == RotateMode.FastBeyond360 ? endValue
					: new Vector3(s.x + Near(s.x, endValue.x), s.y + Near(s.y, endValue.y), s.z + Near(s.z, endValue.z));
				return x => target.eulerAngles = L(s, e, x);
			});
		}

		public static Tweener DOPunchScale(this Transform target, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1)
		{
			return DOTween.Add(target, duration, () =>
			{
				var s = target.localScale;
				return x =>
				{
					float w = x >= 1f ? 0f : (float)Math.Sin(x * Math.PI * Math.Max(vibrato, 1));
					target.localScale = Off(s, punch, (1f - x) * (w < 0 ? w * elasticity : w));
				};
			});
		}

		public static Tweener DOShakeRotation(this Transform target, float duration, Vector3 strength, int vibrato = 10, float randomness = 90)
		{
			// Each swing moves only along the given strength vector, scaled by the decaying curve,
			// and randomness only varies the swing size; DOTween also turns each shake's direction
			// by up to randomness degrees.
			var k = Shake(vibrato, randomness);
			return DOTween.Add(target, duration, () => { var s = target.eulerAngles; return x => target.eulerAngles = Off(s, strength, k(x)); });
		}

		public static Tweener DOShakeScale(this Transform target, float duration, float strength = 1, int vibrato = 10, float randomness = 90)
		{
			var k = Shake(vibrato, randomness);
			return DOTween.Add(target, duration, () => { var s = target.localScale; return x => target.localScale = Off(s, new Vector3(strength, strength, strength), k(x)); });
		}

		public static int DOKill(this Component target, bool complete = false) { return DOTween.Kill(target, complete); }

		public static Tweener DOAnchorPos(this RectTransform target, Vector2 endValue, float duration, bool snapping = false)
		{
			return DOTween.Add(target, duration, () =>
			{
				var s = target.anchoredPosition;
				return x =>
				{
					float px = L(s.x, endValue.x, x), py = L(s.y, endValue.y, x);
					target.anchoredPosition = snapping ? new Vector2((float)Math.Round(px), (float)Math.Round(py)) : new Vector2(px, py);
				};
			});
		}

		public static Tweener DOFade(this CanvasGroup target, float endValue, float duration)
		{
			return DOTween.Add(target, duration, () => { float s = target.alpha; return x => target.alpha = L(s, endValue, x); });
		}

		public static Tweener DOFade(this Image target, float endValue, float duration)
		{
			return DOTween.Add(target, duration, () =>
			{
				float s = target.color.a;
				return x => { var c = target.color; target.color = new Color(c.r, c.g, c.b, L(s, endValue, x)); };
			});
		}

		public static Tweener DOColor(this Graphic target, Color endValue, float duration)
		{
			return DOTween.Add(target, duration, () =>
			{
				var s = target.color;
				return x => target.color = new Color(L(s.r, endValue.r, x), L(s.g, endValue.g, x), L(s.b, endValue.b, x), L(s.a, endValue.a, x));
			});
		}

		public static Tweener DOFillAmount(this Image target, float endValue, float duration)
		{
			return DOTween.Add(target, duration, () => { float s = target.fillAmount; return x => target.fillAmount = L(s, endValue, x); });
		}

		/// <summary>Writes endValue in from the left over the duration; the part not yet written shows the old text, or random
		/// characters (Uppercase: A-Z, Custom: scrambleChars) when scrambling.</summary>
		public static Tweener DOText(this Text target, string endValue, float duration, bool richTextEnabled = true,
			ScrambleMode scrambleMode = ScrambleMode.None, string scrambleChars = null)
		{
			// richTextEnabled is never read, so tags in endValue are written out one character at
			// a time, unlike DOTween, which writes each rich-text tag in one step when that flag
			// is true.
			endValue = endValue ?? "";
			string pool = scrambleMode == ScrambleMode.Uppercase ? "ABCDEFGHIJKLMNOPQRSTUVWXYZ"
				: scrambleMode == ScrambleMode.Custom && !string.IsNullOrEmpty(scrambleChars) ? scrambleChars : null;
			return DOTween.Add(target, duration, () =>
			{
				string s = target.text ?? "";
				return x =>
				{
					int n = Math.Min(endValue.Length, (int)Math.Round(Math.Max(x, 0f) * endValue.Length));
					if (x >= 1f || pool == null && s.Length <= n) { target.text = x >= 1f ? endValue : endValue.Substring(0, n); return; }
					var b = new System.Text.StringBuilder(endValue.Substring(0, n));
					if (pool == null) b.Append(s, n, s.Length - n);
					else for (int i = n; i < endValue.Length; i++) b.Append(pool[DOTween.rng.Next(pool.Length)]);
					target.text = b.ToString();
				};
			});
		}
	}

	public static class TweenSettingsExtensions
	{
		public static Tweener SetEase(this Tweener t, Ease ease) { t.ease = ease; return t; }

		/// <summary>loops: how many times to play (-1 = forever).</summary>
		public static Tweener SetLoops(this Tweener t, int loops, LoopType loopType) { t.loops = loops == 0 ? 1 : loops; t.loopType = loopType; return t; }

		/// <summary>Called once after the last loop ends.</summary>
		public static Tweener OnComplete(this Tweener t, TweenCallback action) { t.onComplete = action; return t; }
	}
}
