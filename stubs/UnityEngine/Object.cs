// Stand-in for UnityEngine's Object (Unity 4 API): names, Unity's fake null, Destroy at the end of the frame,
// Instantiate as a deep copy of a GameObject tree; plus the attributes and SendMessageOptions the scripts use.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	[AttributeUsage(AttributeTargets.Class)] public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
	[AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type m_Type0;
		public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
	}

	public class Object
	{
		string m_Name = "";
		internal bool e_Destroyed;

		public virtual string name { get => m_Name; set => m_Name = value; }
		public override string ToString() => name + " (" + GetType().FullName + ")";

		internal static bool Alive(Object o) => (object)o != null && !o.e_Destroyed;
		public static implicit operator bool(Object o) => Alive(o);
		public static bool operator ==(Object a, Object b)
		{
			if ((object)a == null) return !Alive(b);
			if ((object)b == null) return !Alive(a);
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) => !(a == b);

		public static void Destroy(Object obj) => Destroy(obj, 0f);
		public static void Destroy(Object obj, float t) { if (Alive(obj)) Engine.DestroyLater(obj, t); }
		public static void DestroyImmediate(Object obj) { if (Alive(obj)) Engine.DestroyNow(obj); }
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if (Alive(go)) go.e_DontDestroy = true;
		}

		public static Object Instantiate(Object original)
		{
			Transform t = (original as GameObject)?.transform ?? (original as Component)?.transform;
			return t == null ? Instantiate(original, Vector3.zero, Quaternion.identity) : Instantiate(original, t.position, t.rotation);
		}

		// A copy placed in the world at the root, at (position, rotation); a component gives the copy's component.
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			if (!Alive(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject src = original as GameObject ?? (original as Component)?.gameObject;
			if (src == null) return (Object)original.MemberwiseClone();
			var map = new Dictionary<Object, Object>();
			GameObject copy = CloneTree(src, map);
			copy.name = src.name + "(Clone)";
			foreach (var pair in map)
				if (pair.Key is Component c && !(c is Transform)) CopyFields(c, (Component)pair.Value, map);
			copy.transform.localPosition = position;
			copy.transform.localRotation = rotation;
			Engine.Place(copy);
			return map[original];
		}

		static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(src.name, false) { tag = src.tag, layer = src.layer };
			go.e_ActiveSelf = src.e_ActiveSelf;
			map[src] = go;
			map[src.transform] = go.transform;
			go.transform.localScale = src.transform.localScale;
			foreach (Component c in src.e_Components)
				if (!(c is Transform)) map[c] = go.AddComponentRaw(c.GetType());
			foreach (Transform child in src.transform)
			{
				GameObject cc = CloneTree(child.gameObject, map);
				cc.transform.e_Parent = go.transform;
				go.transform.e_Children.Add(cc.transform);
				cc.transform.localPosition = child.localPosition;
				cc.transform.localRotation = child.localRotation;
			}
			return go;
		}

		// The fields of the component's own classes (not Object/Component/Behaviour/MonoBehaviour bookkeeping),
		// public and private; references into the copied tree point at the copies.
		internal static IEnumerable<FieldInfo> DataFields(Type t)
		{
			for (; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					yield return f;
		}

		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			if (from is Behaviour b) ((Behaviour)to).e_Enabled = b.e_Enabled;
			foreach (FieldInfo f in DataFields(from.GetType()))
				if (Copyable(f.FieldType)) f.SetValue(to, Copy(f.GetValue(from), map));
		}

		// What Unity would carry over; anything else (dictionaries, delegates...) keeps the new object's own value.
		static bool Copyable(Type t) => t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || t.IsArray
			|| (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) || IsDataClass(t);
#pragma warning disable SYSLIB0050 // IsSerializable: [Serializable] marks the classes Unity copies
		static bool IsDataClass(Type t) => t.IsClass && t.IsSerializable && !typeof(Delegate).IsAssignableFrom(t) && t.Assembly != typeof(object).Assembly;

		static object Copy(object v, Dictionary<Object, Object> map)
		{
			if (v == null) return null;
			if (v is Object o) return map.TryGetValue(o, out Object m) ? m : o;
			Type t = v.GetType();
			if (v is Array a)
			{
				Array r = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) r.SetValue(Copy(a.GetValue(i), map), i);
				return r;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList r = (IList)Activator.CreateInstance(t);
				foreach (object e in (IList)v) r.Add(Copy(e, map));
				return r;
			}
			if (IsDataClass(t))
			{
				object r = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);
				for (Type b = t; b != null && b != typeof(object); b = b.BaseType)
					foreach (FieldInfo f in b.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						f.SetValue(r, Copy(f.GetValue(v), map));
				return r;
			}
			return v;
		}
	}
}
