// Stand-in for UnityEngine's Transform (Unity 4 API, with the obsolete GetChildCount/RotateAroundLocal):
// the hierarchy, local and world position/rotation/scale, children by index, path and foreach.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal Transform e_Parent;
		internal readonly List<Transform> e_Children = new List<Transform>();

		Vector3 m_LocalPosition, m_LocalScale = Vector3.one;
		Quaternion m_LocalRotation = Quaternion.identity;
		public Vector3 localPosition { get => m_LocalPosition; set => m_LocalPosition = value; }
		public Quaternion localRotation { get => m_LocalRotation; set => m_LocalRotation = value; }
		public Vector3 localScale { get => m_LocalScale; set => m_LocalScale = value; }

		public Transform parent
		{
			get => e_Parent;
			set
			{
				if (e_Parent == value) return;
				for (Transform p = value; p != null; p = p.e_Parent)
					if (p == this) { Debug.LogError("Cannot make a transform a child of itself."); return; }
				Vector3 pos = position, lossy = lossyScale;
				Quaternion rot = rotation;
				e_Parent?.e_Children.Remove(this);
				e_Parent = value;
				e_Parent?.e_Children.Add(this);
				position = pos;
				rotation = rot;
				Vector3 ps = e_Parent == null ? Vector3.one : e_Parent.lossyScale;
				localScale = new Vector3(Div(lossy.x, ps.x), Div(lossy.y, ps.y), Div(lossy.z, ps.z));
				if (e_Parent != null && e_Parent.gameObject.e_InWorld && !gameObject.e_InWorld) Engine.Place(gameObject);
				else Engine.Refresh(gameObject);
			}
		}
		static float Div(float a, float b) => b == 0f ? a : a / b;

		public Vector3 position
		{
			get => e_Parent == null ? localPosition : e_Parent.TransformPoint(localPosition);
			set => localPosition = e_Parent == null ? value : e_Parent.InverseTransformPoint(value);
		}
		public Quaternion rotation
		{
			get => e_Parent == null ? localRotation : e_Parent.rotation * localRotation;
			set => localRotation = e_Parent == null ? value : Quaternion.Inverse(e_Parent.rotation) * value;
		}
		public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
		public Vector3 localEulerAngles { get => localRotation.eulerAngles; set => localRotation = Quaternion.Euler(value); }
		/// <summary>
		/// lossyScale multiplies the scales component by component and ignores the parents'
		/// rotations, unlike Unity, which derives it from the world matrix, so the two differ under
		/// a rotated parent that is scaled unevenly.
		/// </summary>
		public Vector3 lossyScale => e_Parent == null ? localScale : Vector3.Scale(e_Parent.lossyScale, localScale);

		public Vector3 forward { get => rotation * Vector3.forward; set => rotation = Quaternion.LookRotation(value); }
		public Vector3 right => rotation * Vector3.right;
		public Vector3 up => rotation * Vector3.up;

		public Vector3 TransformPoint(Vector3 p)
		{
			Vector3 q = localPosition + localRotation * Vector3.Scale(localScale, p);
			return e_Parent == null ? q : e_Parent.TransformPoint(q);
		}
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 q = Quaternion.Inverse(localRotation) * ((e_Parent == null ? p : e_Parent.InverseTransformPoint(p)) - localPosition);
			return new Vector3(Div(q.x, localScale.x), Div(q.y, localScale.y), Div(q.z, localScale.z));
		}
		public Vector3 TransformDirection(Vector3 d) => rotation * d;

		public int childCount => e_Children.Count;
		public int GetChildCount() => e_Children.Count;
		public Transform GetChild(int index) => e_Children[index];
		/// <summary>
		/// foreach walks a copy of the children taken when it starts, so reparenting inside the
		/// loop skips none, unlike Unity, whose enumerator reads the live children by index.
		/// </summary>
		public IEnumerator GetEnumerator() => e_Children.ToArray().GetEnumerator();

		// A child by name, or a path of names ("A/B").
		public Transform Find(string name)
		{
			Transform t = this;
			foreach (string part in name.Split('/'))
			{
				t = t.e_Children.Find(c => c.name == part);
				if (t == null) return null;
			}
			return t;
		}

		public void Rotate(float xAngle, float yAngle, float zAngle) => localRotation = localRotation * Quaternion.Euler(xAngle, yAngle, zAngle);
		// Unity 3: angle in radians, about an axis in local space.
		public void RotateAroundLocal(Vector3 axis, float angle) => localRotation = localRotation * Quaternion.AngleAxis(angle * Mathf.Rad2Deg, axis);

		public void LookAt(Transform target) => LookAt(target.position, Vector3.up);
		public void LookAt(Vector3 worldPosition) => LookAt(worldPosition, Vector3.up);
		public void LookAt(Vector3 worldPosition, Vector3 worldUp)
		{
			Vector3 d = worldPosition - position;
			if (d.sqrMagnitude > 1e-10f) rotation = Quaternion.LookRotation(d, worldUp);
		}
	}
}
