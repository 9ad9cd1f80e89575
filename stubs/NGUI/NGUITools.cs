// Stand-in for NGUI 2.x's NGUITools: SetActive(GameObject, bool), plus the transform walk the panels use.
using UnityEngine;

public static class NGUITools
{
	// Activates or deactivates the object and everything under it.
	public static void SetActive(GameObject go, bool state)
	{
		if (go != null) go.SetActiveRecursively(state);
	}

	// Position of t in root's space, and t's scale there (a widget's size in NGUI 2.x); root must be t or above it.
	internal static Vector3 PositionIn(Transform t, Transform root, out Vector3 scale)
	{
		Vector3 pos = Vector3.zero;
		scale = Vector3.one;
		for (; t != null && t != root; t = t.parent)
		{
			pos = t.localPosition + t.localRotation * Vector3.Scale(pos, t.localScale);
			scale = Vector3.Scale(scale, t.localScale);
		}
		return pos;
	}
}
