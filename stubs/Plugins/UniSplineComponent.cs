// Stand-in for the UniSpline plug-in's UniSplineComponent: a path (the stage's fly path) through control points,
// m_ControlPoints or, when none are set, the object's child Transforms in order. GetPosition(t) follows a
// Catmull-Rom curve through their world positions, t from 0 (first point) to 1 (last).
using System.Collections.Generic;
using UnityEngine;

public class UniSplineComponent : MonoBehaviour
{
	public Transform[] m_ControlPoints;

	List<Vector3> Points()
	{
		List<Vector3> points = new List<Vector3>();
		if (m_ControlPoints != null && m_ControlPoints.Length > 0)
			foreach (Transform point in m_ControlPoints)
				points.Add(point.position);
		else
			foreach (Transform child in transform)
				points.Add(child.position);
		return points;
	}

	public Vector3 GetPosition(float t)
	{
		List<Vector3> p = Points();
		if (p.Count < 2)
			return p.Count == 1 ? p[0] : transform.position;
		float s = Mathf.Clamp01(t) * (p.Count - 1);
		int i = System.Math.Min((int)s, p.Count - 2);
		float u = s - i;
		Vector3 p0 = p[System.Math.Max(i - 1, 0)], p1 = p[i], p2 = p[i + 1], p3 = p[System.Math.Min(i + 2, p.Count - 1)];
		return (p1 * 2f + (p2 - p0) * u + (p0 * 2f - p1 * 5f + p2 * 4f - p3) * (u * u) + (p1 * 3f - p0 - p2 * 3f + p3) * (u * u * u)) * 0.5f;
	}
}
