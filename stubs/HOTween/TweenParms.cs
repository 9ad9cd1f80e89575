// Stand-in for Holoville HOTween 1.x's TweenParms (the chained tween settings) and its EaseType, LoopType, UpdateType enums.
using System.Collections.Generic;
using Holoville.HOTween.Core;
using UnityEngine;

namespace Holoville.HOTween
{
	/// <summary>
	/// HOTween has more ease types than this subset, such as EaseInSine and the cubic ones.
	/// </summary>
	public enum EaseType { Linear, EaseInQuad, EaseOutQuad, EaseInOutQuad, EaseOutSine, EaseInOutSine, EaseOutQuart, EaseInOutQuart, EaseInOutCirc, EaseInBack, EaseOutBack, EaseOutBounce }
	public enum LoopType { Restart, Yoyo, Incremental }
	/// <summary>
	/// HOTween also has LateUpdate and FixedUpdate here; this stub has neither.
	/// </summary>
	public enum UpdateType { Update, TimeScaleIndependentUpdate }

	public class TweenParms
	{
		internal struct PropParm { public string name; public object endValue; public bool relative; }

		internal readonly List<PropParm> props = new List<PropParm>();
		internal EaseType easeType = EaseType.EaseOutQuad;
		internal float delay;
		internal int loops = 1;
		internal LoopType loopType = LoopType.Restart;
		internal bool autoKill = true;
		internal UpdateType updateType = Holoville.HOTween.UpdateType.Update;
		internal TweenDelegate.TweenCallback onStart, onComplete;
		internal GameObject sendTarget;
		internal string sendMethod;
		internal object sendValue;
		internal SendMessageOptions sendOptions;

		// Tweens the target's public field or property of that name to endValue (or by endValue when isRelative).
		public TweenParms Prop(string name, object endValue) => Prop(name, endValue, false);
		public TweenParms Prop(string name, object endValue, bool isRelative) { props.Add(new PropParm { name = name, endValue = endValue, relative = isRelative }); return this; }
		public TweenParms Ease(EaseType ease) { easeType = ease; return this; }
		public TweenParms Delay(float seconds) { delay = seconds; return this; }
		// count -1 loops forever.
		public TweenParms Loops(int count, LoopType type) { loops = count; loopType = type; return this; }
		public TweenParms AutoKill(bool kill) { autoKill = kill; return this; }
		public TweenParms UpdateType(UpdateType type) { updateType = type; return this; }
		public TweenParms OnStart(TweenDelegate.TweenCallback callback) { onStart = callback; return this; }
		public TweenParms OnComplete(TweenDelegate.TweenCallback callback) { onComplete = callback; return this; }
		public TweenParms OnComplete(GameObject target, string method, object value, SendMessageOptions options)
		{
			sendTarget = target; sendMethod = method; sendValue = value; sendOptions = options;
			return this;
		}
	}
}
