// Stand-in for Holoville HOTween 1.x's Tweener: one running tween of a target's named fields/properties
// (float, int, Vector3, Color; Quaternion from Euler angles given as a Vector3), with delay, ease, loops and callbacks.
using System;
using System.Reflection;
using UnityEngine;

namespace Holoville.HOTween
{
	public class Tweener
	{
		class PropTween { public PropertyInfo prop; public FieldInfo field; public Type type; public float[] from, to; }

		internal readonly object target;
		internal readonly TweenParms parms;
		internal bool killed;
		readonly float m_Duration;
		PropTween[] m_Props;
		bool m_Started, m_Complete;
		float m_Wait, m_Time;
		int m_Loop;

		internal Tweener(object target, float duration, TweenParms parms)
		{
			this.target = target; this.parms = parms; m_Duration = duration; m_Wait = parms.delay;
		}

		// Advances by dt; true when the last loop has just ended. Start values are read when the delay has passed.
		internal bool Update(float dt)
		{
			if (m_Complete) return false;
			if (!m_Started)
			{
				m_Wait -= dt;
				if (m_Wait > 0f) return false;
				dt = -m_Wait;
				m_Started = true;
				Startup();
				if (parms.onStart != null) parms.onStart();
				if (killed) return false;
			}
			m_Time += dt;
			while (m_Duration > 0f && m_Time >= m_Duration && (parms.loops < 0 || m_Loop < parms.loops - 1))
			{
				m_Time -= m_Duration;
				m_Loop++;
				if (parms.loopType == LoopType.Incremental)
					foreach (PropTween p in m_Props)
						for (int i = 0; i < p.to.Length; i++) { float by = p.to[i] - p.from[i]; p.from[i] = p.to[i]; p.to[i] += by; }
			}
			m_Complete = parms.loops >= 0 && m_Loop >= parms.loops - 1 && m_Time >= m_Duration;
			float f = m_Duration > 0f ? Math.Min(m_Time / m_Duration, 1f) : 1f;
			if (parms.loopType == LoopType.Yoyo && m_Loop % 2 == 1) f = 1f - f;
			float e = Ease(parms.easeType, f);
			foreach (PropTween p in m_Props)
			{
				float[] v = new float[p.to.Length];
				for (int i = 0; i < v.Length; i++) v[i] = p.from[i] + (p.to[i] - p.from[i]) * e;
				object value = FromArray(p.type, v);
				if (p.prop != null) p.prop.SetValue(target, value); else p.field.SetValue(target, value);
			}
			return m_Complete;
		}

		internal void Complete()
		{
			if (parms.onComplete != null) parms.onComplete();
			if (parms.sendTarget != null) parms.sendTarget.SendMessage(parms.sendMethod, parms.sendValue, parms.sendOptions);
		}

		void Startup()
		{
			var list = new System.Collections.Generic.List<PropTween>();
			foreach (TweenParms.PropParm pp in parms.props)
			{
				PropTween p = new PropTween();
				p.prop = target.GetType().GetProperty(pp.name, BindingFlags.Public | BindingFlags.Instance);
				if (p.prop == null) p.field = target.GetType().GetField(pp.name, BindingFlags.Public | BindingFlags.Instance);
				p.type = p.prop != null ? p.prop.PropertyType : p.field?.FieldType;
				if (p.type == null) { Debug.Log("HOTween: " + target.GetType().Name + " has no property " + pp.name); continue; }
				p.from = ToArray(p.prop != null ? p.prop.GetValue(target) : p.field.GetValue(target));
				p.to = ToArray(pp.endValue);
				if (p.to.Length != p.from.Length) { Debug.Log("HOTween: wrong value type for " + pp.name); continue; }
				if (pp.relative) for (int i = 0; i < p.to.Length; i++) p.to[i] += p.from[i];
				list.Add(p);
			}
			m_Props = list.ToArray();
		}

		static float[] ToArray(object v)
		{
			switch (v)
			{
				case Vector3 a: return new[] { a.x, a.y, a.z };
				case Color c: return new[] { c.r, c.g, c.b, c.a };
				case Quaternion q: return ToArray(q.eulerAngles);
				// Any other type goes to Convert.ToSingle, which throws for a value such as a
				// Vector2 or Rect, whereas HOTween has plug-ins that tween those types.
				default: return new[] { Convert.ToSingle(v) };
			}
		}

		static object FromArray(Type t, float[] a)
		{
			if (t == typeof(Vector3)) return new Vector3(a[0], a[1], a[2]);
			if (t == typeof(Color)) return new Color(a[0], a[1], a[2], a[3]);
			if (t == typeof(Quaternion)) return Quaternion.Euler(a[0], a[1], a[2]);
			return Convert.ChangeType(t == typeof(int) ? Math.Round(a[0]) : a[0], t);
		}

		// Robert Penner's ease equations, t in 0..1.
		static float Ease(EaseType type, float t)
		{
			const float s = 1.70158f;
			float u = 1f - t;
			switch (type)
			{
				case EaseType.EaseInQuad: return t * t;
				case EaseType.EaseOutQuad: return 1f - u * u;
				case EaseType.EaseInOutQuad: return t < 0.5f ? 2f * t * t : 1f - 2f * u * u;
				case EaseType.EaseOutSine: return MathF.Sin(t * MathF.PI / 2f);
				case EaseType.EaseInOutSine: return (1f - MathF.Cos(t * MathF.PI)) / 2f;
				case EaseType.EaseOutQuart: return 1f - u * u * u * u;
				case EaseType.EaseInOutQuart: return t < 0.5f ? 8f * t * t * t * t : 1f - 8f * u * u * u * u;
				case EaseType.EaseInOutCirc: return t < 0.5f ? (1f - MathF.Sqrt(1f - 4f * t * t)) / 2f : (1f + MathF.Sqrt(1f - 4f * u * u)) / 2f;
				case EaseType.EaseInBack: return t * t * ((s + 1f) * t - s);
				case EaseType.EaseOutBack: return 1f - u * u * ((s + 1f) * u - s);
				case EaseType.EaseOutBounce:
					if (t < 1f / 2.75f) return 7.5625f * t * t;
					if (t < 2f / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + 0.75f; }
					if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return 7.5625f * t * t + 0.9375f; }
					t -= 2.625f / 2.75f; return 7.5625f * t * t + 0.984375f;
				// Any other ease type runs linear here, whereas HOTween gives each of its ease
				// types its own curve.
				default: return t;
			}
		}
	}
}
