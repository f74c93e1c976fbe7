// Stand-in for Unity's Object (base of every engine object): lifetime, Instantiate, Destroy, FindObjectsOfType.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public class Object
	{
		internal string m_name;
		internal bool destroyed;
		public string name
		{
			get { return this is Component c ? c.gameObject.m_name : m_name; }
			set { if (this is Component c) c.gameObject.m_name = value; else m_name = value; }
		}
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }
		public override bool Equals(object o) { return ReferenceEquals(this, o) || o == null && destroyed; }
		public override int GetHashCode() { return RuntimeHelpers.GetHashCode(this); }
		static bool IsNull(Object o) { return (object)o == null || o.destroyed; }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public static bool operator ==(Object a, Object b) { return IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t) { if (obj) EngineLoop.destroyQueue.Add(new KeyValuePair<Object, float>(obj, Time.time + t)); }
		public static void DestroyImmediate(Object obj) { if (obj) EngineLoop.DestroyNow(obj); }
		public static void DontDestroyOnLoad(Object obj)
		{
			GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
			if (go != null) go.keep = true;
		}
		public static Object FindObjectOfType(Type type) { Object[] all = FindObjectsOfType(type); return all.Length > 0 ? all[0] : null; }
		public static Object[] FindObjectsOfType(Type type)
		{
			var res = new List<Object>();
			if (type == typeof(GameObject)) { foreach (GameObject go in EngineLoop.objects) if (go.activeInHierarchy) res.Add(go); }
			else foreach (Component c in EngineLoop.OfType(type)) if (c.gameObject.activeInHierarchy) res.Add(c);
			return res.ToArray();
		}

		public static Object Instantiate(Object original) { return Clone(original, null, null); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Clone(original, position, rotation); }
		static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject src = original as GameObject ?? (original as Component)?.gameObject;
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			if (src == null)
			{
				Object copy = (Object)RuntimeHelpers.GetUninitializedObject(original.GetType());
				map[original] = copy;
				CopyFields(original, copy, map);
				copy.m_name = original.m_name + "(Clone)";
				return copy;
			}
			var gos = new List<GameObject>();
			MapHierarchy(src.transform, map, gos);
			foreach (var kv in map) CopyFields((Object)kv.Key, (Object)kv.Value, map);
			GameObject root = (GameObject)map[src];
			root.transform.parentT = null;
			root.m_name += "(Clone)";
			if (position != null) { root.transform.localPosition = position.Value; root.transform.localRotation = rotation.Value; }
			foreach (GameObject go in gos)
			{
				var g = (GameObject)map[go];
				g.registered = g.keep = false;
				foreach (Component c in g.components) { c.awoken = c.started = c.enabledSent = false; }
			}
			EngineLoop.Deferred(() => { foreach (GameObject go in gos) EngineLoop.Register((GameObject)map[go]); });
			return (Object)map[original];
		}
		static void MapHierarchy(Transform t, Dictionary<object, object> map, List<GameObject> gos)
		{
			gos.Add(t.gameObject);
			map[t.gameObject] = RuntimeHelpers.GetUninitializedObject(typeof(GameObject));
			foreach (Component c in t.gameObject.components) map[c] = RuntimeHelpers.GetUninitializedObject(c.GetType());
			foreach (Transform ch in t.children) MapHierarchy(ch, map, gos);
		}
		static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();
		/// <summary>
		/// Every instance field except delegates is copied, private and non-serialized ones
		/// included, whereas Unity's Instantiate copies only serialized fields.
		/// </summary>
		static FieldInfo[] Fields(Type t)
		{
			if (fieldCache.TryGetValue(t, out var f)) return f;
			var l = new List<FieldInfo>();
			for (Type b = t; b != null; b = b.BaseType)
				foreach (FieldInfo fi in b.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!typeof(Delegate).IsAssignableFrom(fi.FieldType)) l.Add(fi);
			return fieldCache[t] = l.ToArray();
		}
		static void CopyFields(Object from, Object to, Dictionary<object, object> map)
		{
			foreach (FieldInfo f in Fields(from.GetType())) f.SetValue(to, Remap(f.GetValue(from), map));
		}
		static object Remap(object v, Dictionary<object, object> map)
		{
			if (v == null) return null;
			if (map.TryGetValue(v, out var m)) return m;
			if (v is Array a)
			{
				var na = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) na.SetValue(Remap(a.GetValue(i), map), i);
				return na;
			}
			Type t = v.GetType();
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				var nl = (IList)Activator.CreateInstance(t);
				foreach (object e in (IList)v) nl.Add(Remap(e, map));
				return nl;
			}
			// Other reference values, such as nested serializable class instances, are shared with
			// the original here, whereas Unity gives the clone its own copy.
			return v;
		}
	}
}
