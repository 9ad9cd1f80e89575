// Stand-in for NGUI 2.x's UIPanel (alpha, clipRange), UIDraggablePanel (panel, RestrictWithinBounds) and
// UICenterOnChild (centeredObject). Widgets are sized by their transform's scale, as in NGUI 2.x.
using UnityEngine;

public class UIPanel : MonoBehaviour
{
	public float alpha = 1f;
	public Vector4 clipRange;	// centre x, y and size z, w in the panel's space
}

public class UIDraggablePanel : MonoBehaviour
{
	public UIPanel panel => GetComponent<UIPanel>();

	// Moves the panel (and its clip area the other way) so its widgets fill the clip area; true when it moved.
	public bool RestrictWithinBounds(bool instant)
	{
		UIPanel p = panel;
		if (p == null) return false;
		Vector3 min = Vector3.zero, max = Vector3.zero;
		bool any = false;
		foreach (UIWidget w in GetComponentsInChildren<UIWidget>())
		{
			Vector3 size;
			Vector3 c = NGUITools.PositionIn(w.transform, transform, out size);
			Vector3 lo = c - size * 0.5f, hi = c + size * 0.5f;
			if (!any) { min = lo; max = hi; any = true; continue; }
			min = new Vector3(System.Math.Min(min.x, lo.x), System.Math.Min(min.y, lo.y), 0f);
			max = new Vector3(System.Math.Max(max.x, hi.x), System.Math.Max(max.y, hi.y), 0f);
		}
		if (!any) return false;
		Vector4 clip = p.clipRange;
		float dx = Offset(min.x, max.x, clip.x, clip.z), dy = Offset(min.y, max.y, clip.y, clip.w);
		if (dx == 0f && dy == 0f) return false;
		transform.localPosition += new Vector3(dx, dy, 0f);
		p.clipRange = new Vector4(clip.x - dx, clip.y - dy, clip.z, clip.w);
		return true;
	}

	// How far the content [min,max] must move along one axis to cover (or, when smaller, stay within) the clip.
	static float Offset(float min, float max, float centre, float size)
	{
		if (size <= 0f) return 0f;
		float lo = centre - size * 0.5f, hi = centre + size * 0.5f;
		bool fits = max - min <= size;
		if (fits ? min < lo : min > lo) return lo - min;
		if (fits ? max > hi : max < hi) return hi - max;
		return 0f;
	}
}

public class UICenterOnChild : MonoBehaviour
{
	GameObject m_Centered;

	public GameObject centeredObject => m_Centered;

	void OnEnable() { Recenter(); }

	// Picks the child nearest the centre of the panel above and moves the panel to centre it.
	public void Recenter()
	{
		Transform t = transform;
		UIPanel p = null;
		while (t != null && (p = t.GetComponent<UIPanel>()) == null) t = t.parent;
		Transform root = p != null ? p.transform : transform;
		Vector3 centre = p != null ? new Vector3(p.clipRange.x, p.clipRange.y, 0f) : Vector3.zero;
		float best = float.MaxValue;
		Vector3 bestPos = centre, size;
		foreach (Transform child in transform)
		{
			Vector3 pos = NGUITools.PositionIn(child, root, out size);
			pos.z = 0f;
			float d = (pos - centre).sqrMagnitude;
			if (d < best) { best = d; bestPos = pos; m_Centered = child.gameObject; }
		}
		if (p == null || m_Centered == null) return;
		Vector3 move = centre - bestPos;
		p.transform.localPosition += move;
		p.clipRange = new Vector4(p.clipRange.x - move.x, p.clipRange.y - move.y, p.clipRange.z, p.clipRange.w);
	}
}
