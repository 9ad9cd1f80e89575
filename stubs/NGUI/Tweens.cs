// Stand-in for NGUI 2.x's UITweener (timed factor with method, style, delay; finish message) and TweenAlpha
// (fades the UIWidget or UIPanel on its object). Runs in Update over scaled time, or unscaled time when ignoreTimeScale.
using System;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public enum Method { Linear, EaseIn, EaseOut, EaseInOut }
	public enum Style { Once, Loop, PingPong }

	public Method method = Method.Linear;
	public Style style = Style.Once;
	public float duration = 1f;
	public float delay;
	public bool ignoreTimeScale = true;
	public bool steeperCurves;
	public GameObject eventReceiver;
	public string callWhenFinished;

	float m_Time;	// seconds since the first Update, delay included

	void Update()
	{
		m_Time += ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
		if (m_Time < delay) return;
		float f = duration > 0f ? (m_Time - delay) / duration : 1f;
		bool finished = style == Style.Once && f >= 1f;
		if (finished) f = 1f;
		else if (style == Style.Loop) f -= MathF.Floor(f);
		else if (style == Style.PingPong) { f %= 2f; if (f > 1f) f = 2f - f; }
		OnUpdate(Sample(f), finished);
		if (!finished) return;
		enabled = false;
		if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
			eventReceiver.SendMessage(callWhenFinished, this, SendMessageOptions.DontRequireReceiver);
	}

	// The eased factor: sine curves, made steeper by a second (quadratic) easing.
	float Sample(float f)
	{
		const float halfPi = MathF.PI / 2f;
		switch (method)
		{
			case Method.EaseIn:
				f = 1f - MathF.Cos(f * halfPi);
				return steeperCurves ? f * f : f;
			case Method.EaseOut:
				f = MathF.Sin(f * halfPi);
				return steeperCurves ? 1f - (1f - f) * (1f - f) : f;
			case Method.EaseInOut:
				f = (1f - MathF.Cos(f * MathF.PI)) / 2f;
				if (!steeperCurves) return f;
				return f < 0.5f ? 2f * f * f : 1f - 2f * (1f - f) * (1f - f);
			default: return f;
		}
	}

	protected abstract void OnUpdate(float factor, bool isFinished);
}

public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;

	protected override void OnUpdate(float factor, bool isFinished)
	{
		float a = from + (to - from) * factor;
		UIWidget w = GetComponent<UIWidget>();
		if (w != null) { w.alpha = a; return; }
		UIPanel p = GetComponent<UIPanel>();
		if (p != null) p.alpha = a;
	}
}
