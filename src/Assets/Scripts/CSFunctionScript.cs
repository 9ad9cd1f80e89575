/*
 * Static helpers shared by the scripts: recursive searches of a transform hierarchy by name or
 * component, recursive layer assignment, a time-to-text formatter, an angle clamp, and wrappers
 * around HOTween. Each tween wrapper builds auto-killed TweenParms with an ease, optional delay
 * and optional completion callback, then starts the tween on the given object. The two scale-in
 * helpers capture the current scale as the target and then reset the object to its start size.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;
using Holoville.HOTween.Plugins;

public static class CSFunctionScript
{
	/// <summary>
	/// Depth-first search that checks the node itself first, then each child subtree in order; the
	/// first exact name match wins and null means none was found.
	/// </summary>
	public static Transform GetChildByEquals( this Transform current, string childname )
	{
		if ( current == null )
		{
			return null;
		}
		
		if ( current.name.Equals( childname ) )
		{
			return current;
		}
		
		foreach ( Transform childtransform in current )
		{
			Transform foundtransform = GetChildByEquals( childtransform, childname );
			if ( foundtransform != null )
			{
				return foundtransform;
			}
		}
		
		return null;
	}
	
	/// <summary>
	/// Same search order as GetChildByEquals but matches any name containing childname, so an empty
	/// childname matches the starting node.
	/// </summary>
	public static Transform GetChildByContains( Transform current, string childname )
	{
		if ( current == null )
		{
			return null;
		}
		
		if ( current.name.Contains( childname ) )
		{
			return current;
		}
		
		foreach ( Transform childtransform in current )
		{
			Transform foundtransform = GetChildByContains( childtransform, childname );
			if ( foundtransform != null )
			{
				return foundtransform;
			}
		}
		
		return null;
	}

    /// <summary>
    /// Walks up from the node itself through each parent and returns the first whose name contains
    /// parentname, or null after passing the root.
    /// </summary>
    public static Transform GetParentByContains(Transform current, string parentname)
    {
        if (current == null)
        {
            return null;
        }

        if (current.name.Contains(parentname))
        {
            return current;
        }

        return GetParentByContains(current.parent,parentname);

    }

    public static Transform GetParentByEquals(Transform current, string parentname)
    {
        if (current == null)
        {
            return null;
        }

        if (current.name.Equals(parentname))
        {
            return current;
        }

        return GetParentByEquals(current.parent, parentname);


    }

    /// <summary>
    /// Sets the layer on the node and on every descendant.
    /// </summary>
    public static void SetLayerRecursively(Transform current, int layer)
    {
        if (current == null)
        {
            return;
        }
        current.gameObject.layer = layer;
        foreach (Transform childtransform in current)
        {
            SetLayerRecursively(childtransform, layer);
        }
    }


    /// <summary>
    /// Takes milliseconds and returns minutes:seconds:hundredths. For 83456.7, totalms is 83 whole
    /// seconds, giving min 1, sec 23, and (int)456.7 / 10 = 45, so "01:23:45".
    /// </summary>
    public static string TimeFtoS( float time )
    {
        int totalms = (int)time / 1000;
        int min = totalms / 60;
        int ms = (int)(time - totalms * 1000) / 10;
        int sec = totalms % 60;

        string min_str = min.ToString();
        string sec_str = sec.ToString();
        string ms_str = ms.ToString();

        // Each part is padded to two digits only when below ten; minutes of 100 or more print all
        // their digits.
        if (min < 10)
        {
            min_str = "0" + min_str;
        }
        if (sec < 10)
        {
            sec_str = "0" + sec_str;
        }
        if (ms < 10)
        {
            ms_str = "0" + ms_str;
        }
        return min_str + ":" + sec_str + ":" + ms_str;
    }

    /// <summary>
    /// The current scale becomes the tween target, and the object is then set to that scale times
    /// the scale argument. For example, with localScale (2,2,2) and scale 0.5 it starts at (1,1,1)
    /// and tweens to (2,2,2).
    /// </summary>
    public static void ScaleUpToNormal(Transform obj,float blendingtime,float scale,EaseType type, TweenDelegate.TweenCallback tc = null)
    {

        Vector3 showlocalscale = obj.localScale;
        TweenParms tp = new TweenParms();
        tp.AutoKill(true);
        tp.Prop("localScale", showlocalscale);
        tp.Ease(type);
        if (tc != null)
            tp.OnComplete(tc);
        HOTween.To(obj, blendingtime, tp);

        //Set start scale immediately.
        obj.localScale = showlocalscale * scale;
    }

    /// <summary>
    /// Like ScaleUpToNormal, but the start size is zero and the tween can be delayed; the object
    /// stays invisible at zero scale during the delay.
    /// </summary>
    public static void ZeroToNormal(Transform obj,float blendingtime, EaseType type, TweenDelegate.TweenCallback tc = null, float delay = 0.0f)
    {

        Vector3 showlocalscale = obj.localScale;

        TweenParms tp = new TweenParms();
        tp.AutoKill(true);
        tp.Prop("localScale", showlocalscale);
        tp.Ease(type);
        tp.Delay(delay);
        if (tc != null)
            tp.OnComplete(tc);
        HOTween.To(obj, blendingtime, tp);

        //Set scale to 0 immediately.
        obj.localScale = Vector3.zero;
    }

    /// <summary>
    /// Returns the component on the node itself if present, otherwise the first one found in a
    /// depth-first walk of the children.
    /// </summary>
    public static Component GetCompomentDownward( Transform trans, System.Type type )
    {
        Component foundcomponent = null;
        if (trans == null)
        {
            return foundcomponent;
        }

        
        foundcomponent = trans.GetComponent(type);
        if (foundcomponent != null)
        {
            return foundcomponent;
        }
       
        foreach (Transform childtrans in trans)
        {
            foundcomponent = GetCompomentDownward(childtrans, type);
            if (foundcomponent != null)
            {
                return foundcomponent;
            }

        }
       

        return null;
    }

    /// <summary>
    /// Tweens the float member named varname on obj to 1.0; varname must name a float field or
    /// property that HOTween can write.
    /// </summary>
    public static void BlendingToOne( this UnityEngine.Object obj, string varname, float blendingtime, EaseType type, TweenDelegate.TweenCallback tc = null, float delay = 0.0f )
    {
        TweenParms tp = new TweenParms();
        tp.AutoKill(true);
        tp.Prop(varname, 1.0f);
        tp.Ease(type);
        tp.Delay(delay);
        if (tc != null)
            tp.OnComplete(tc);
        HOTween.To(obj, blendingtime, tp);
    }

    public static void BlendingToZero(this UnityEngine.Object obj, string varname, float blendingtime, EaseType type, TweenDelegate.TweenCallback tc = null, float delay = 0.0f)
    {
        TweenParms tp = new TweenParms();
        tp.AutoKill(true);
        tp.Prop(varname, 0.0f);
        tp.Ease(type);
        tp.Delay(delay);
        if (tc != null)
            tp.OnComplete(tc);
        HOTween.To(obj, blendingtime, tp);
    }

    public static void LocalMoveTo(this UnityEngine.Transform obj, Vector3 position, float blendingtime,EaseType type, TweenDelegate.TweenCallback tc = null, float delay = 0.0f )
    {
        TweenParms tp = new TweenParms();
        tp.AutoKill(true);
        tp.Prop("localPosition", position);
        tp.Ease(type);
        tp.Delay(delay);
        if( tc != null)
            tp.OnComplete(tc);

        HOTween.To( obj, blendingtime,tp );
    }

    /// <summary>
    /// With noscale set, the tween runs independently of Time.timeScale, so it still plays while
    /// the game is frozen at time scale zero.
    /// </summary>
    public static void LocalScaleTo(this UnityEngine.Transform obj, Vector3 position, float blendingtime, EaseType type, TweenDelegate.TweenCallback tc = null, float delay = 0.0f, bool noscale = false)
    {
        TweenParms tp = new TweenParms();
        tp.AutoKill(true);
        tp.Prop("localScale", position);
        tp.Ease(type);
        tp.Delay(delay);
        if (noscale)
            tp.UpdateType(UpdateType.TimeScaleIndependentUpdate);
        if (tc != null)
            tp.OnComplete(tc);

        HOTween.To(obj, blendingtime, tp);
    }

    public static void ColorTo(this UnityEngine.Object obj, Color color, float blendingtime, EaseType type, TweenDelegate.TweenCallback tc = null, float delay = 0.0f, bool noscale = false)
    {
        TweenParms tp = new TweenParms();
        tp.AutoKill(true);
        tp.Prop("color", color);
        tp.Ease(type);
        tp.Delay(delay);
        if (noscale)
            tp.UpdateType(UpdateType.TimeScaleIndependentUpdate);
        if (tc != null)
            tp.OnComplete(tc);

        HOTween.To(obj, blendingtime, tp);
    }

    /// <summary>
    /// Tweens both color and effectColor in one tween, so obj must expose both members.
    /// </summary>
    public static void FontColorTo(UnityEngine.Object obj, Color color,Color effcolor, float blendingtime, EaseType type, TweenDelegate.TweenCallback tc = null, float delay = 0.0f)
    {
        TweenParms tp = new TweenParms();
        tp.AutoKill(true);
        tp.Prop("color", color);
        tp.Prop("effectColor", effcolor);
        tp.Ease(type);
        tp.Delay(delay);
        if (tc != null)
            tp.OnComplete(tc);

        HOTween.To(obj, blendingtime, tp);
    }

    /// <summary>
    /// Adds or subtracts CSDefineScript.ANGEL_360 at most once, then clamps the result to [min,
    /// max].
    /// </summary>
    public static float ClampAngle(float angle, float min = -360.0f, float max = 360.0f)
    {
        if (angle < -CSDefineScript.ANGEL_360)
            angle += CSDefineScript.ANGEL_360;
        if (angle > CSDefineScript.ANGEL_360)
            angle -= CSDefineScript.ANGEL_360;
        return Mathf.Clamp(angle, min, max);
    }
	
}
