// Stand-in for HOTween: a small working tween engine. To() moves each Vector3 field or property
// from its value to the given one over the duration, after the delay, along the ease curve,
// ticked by frame time; OnComplete runs when the tween ends, in a later frame.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Holoville.HOTween
{
	public enum EaseType { Linear, EaseInBack, EaseOutBack }

	public class TweenParms
	{
		internal List<KeyValuePair<string, Vector3>> props = new List<KeyValuePair<string, Vector3>>();
		internal EaseType ease;
		internal float delay;
		internal Action onComplete;

		public TweenParms Prop(string name, Vector3 value) { props.Add(new KeyValuePair<string, Vector3>(name, value)); return this; }
		public TweenParms Ease(EaseType easeType) { ease = easeType; return this; }
		public TweenParms Delay(float seconds) { delay = seconds; return this; }
		public TweenParms OnComplete(Action callback) { onComplete = callback; return this; }
	}

	public static class HOTween
	{
		class Tween
		{
			public object target;
			public float duration, elapsed;
			public TweenParms parms;
			public Vector3[] from;
		}

		static List<Tween> tweens = new List<Tween>();

		static HOTween() { Engine.frame += Update; }

		public static void To(object target, float duration, TweenParms parms)
		{
			Tween t = new Tween { target = target, duration = duration, parms = parms, from = new Vector3[parms.props.Count] };
			// Only Vector3 members work in this stub, since each start value is cast to Vector3;
			// HOTween itself also tweens floats, colors and other types.
			for (int i = 0; i < t.from.Length; i++) t.from[i] = (Vector3)Member(target, parms.props[i].Key, null);
			tweens.Add(t);
		}

		static object Member(object target, string name, object value)
		{
			var property = target.GetType().GetProperty(name);
			var field = target.GetType().GetField(name);
			if (value == null) return property != null ? property.GetValue(target) : field.GetValue(target);
			if (property != null) property.SetValue(target, value); else field.SetValue(target, value);
			return value;
		}

		static float Ease(EaseType ease, float t)
		{
			const float s = 1.70158f;
			switch (ease)
			{
				case EaseType.EaseInBack: return t * t * ((s + 1) * t - s);
				case EaseType.EaseOutBack: t -= 1; return t * t * ((s + 1) * t + s) + 1;
				default: return t;
			}
		}

		static void Update()
		{
			foreach (Tween t in tweens.ToArray())
			{
				Component c = t.target as Component;
				if (c != null && c.gameObject.destroyed) { tweens.Remove(t); continue; }
				t.elapsed += Time.deltaTime;
				if (t.elapsed < t.parms.delay) continue;
				float k = t.duration <= 0 ? 1 : Math.Min(1, (t.elapsed - t.parms.delay) / t.duration);
				for (int i = 0; i < t.from.Length; i++)
					Member(t.target, t.parms.props[i].Key, t.from[i] + (t.parms.props[i].Value - t.from[i]) * Ease(t.parms.ease, k));
				if (k < 1) continue;
				tweens.Remove(t);
				try { t.parms.onComplete?.Invoke(); }
				catch (Exception e) { Debug.Log(e); }
			}
		}
	}
}
