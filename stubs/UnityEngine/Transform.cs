// Stand-in for the Unity engine (UnityEngine): Transform. The game is 2D: children follow the parent's
// position, scale and its rotation about z; z is draw order.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal Vector3 localPos;
		internal Vector3 localEuler;
		internal Vector3 localScl = Vector3.one;
		Transform parentField;
		internal readonly List<Transform> children = new List<Transform>();

		internal Transform() { }

		public Vector3 localPosition { get { return localPos; } set { localPos = value; } }
		public Vector3 localScale { get { return localScl; } set { localScl = value; } }
		public Vector3 localEulerAngles { get { return Wrap(localEuler); } set { localEuler = value; } }
		public Quaternion localRotation { get { return Quaternion.Euler(localEuler); } set { localEuler = value.eulerAngles; } }

		public Vector3 position
		{
			get { return parentField == null ? localPos : parentField.TransformPoint(localPos); }
			set { localPos = parentField == null ? value : parentField.InverseTransformPoint(value); }
		}
		public Vector3 eulerAngles
		{
			get { return Wrap(WorldEuler()); }
			set { localEuler = parentField == null ? value : value - parentField.WorldEuler(); }
		}
		public Quaternion rotation { get { return Quaternion.Euler(eulerAngles); } set { eulerAngles = value.eulerAngles; } }
		public Vector3 lossyScale
		{
			get
			{
				if (parentField == null) return localScl;
				Vector3 p = parentField.lossyScale;
				return new Vector3(p.x * localScl.x, p.y * localScl.y, p.z * localScl.z);
			}
		}

		public Transform parent { get { return parentField; } set { SetParent(value, true); } }
		public Transform root { get { return Root(); } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }
		public IEnumerator GetEnumerator() { return new List<Transform>(children).GetEnumerator(); }

		/// A child by name, or by a path of names separated by '/'.
		public Transform Find(string name)
		{
			Transform t = this;
			foreach (string part in name.Split('/'))
			{
				Transform found = null;
				foreach (Transform c in t.children) if (c.gameObject.name == part) { found = c; break; }
				if (found == null) return null;
				t = found;
			}
			return t;
		}

		public void SetParent(Transform p) { SetParent(p, true); }
		public void SetParent(Transform p, bool worldPositionStays)
		{
			Vector3 pos = position, euler = WorldEuler();
			if (parentField != null) parentField.children.Remove(this);
			parentField = p;
			if (p != null) p.children.Add(this);
			if (worldPositionStays) { position = pos; eulerAngles = euler; }
			Engine.Refresh(go);
		}

		public Vector3 TransformPoint(Vector3 p)
		{
			// Only the z angle turns the point here, so x and y rotation on this transform or any
			// ancestor is ignored, unlike Unity, which applies the full rotation.
			Vector3 q = localPos + RotZ(localEuler.z, new Vector3(p.x * localScl.x, p.y * localScl.y, p.z * localScl.z));
			return parentField == null ? q : parentField.TransformPoint(q);
		}
		public Vector3 InverseTransformPoint(Vector3 w)
		{
			Vector3 q = RotZ(-localEuler.z, (parentField == null ? w : parentField.InverseTransformPoint(w)) - localPos);
			return new Vector3(Div(q.x, localScl.x), Div(q.y, localScl.y), Div(q.z, localScl.z));
		}
		/// <summary>
		/// The step is added in world space in this stub, unlike Unity, whose Translate(Vector3)
		/// moves along the transform's own axes by default.
		/// </summary>
		public void Translate(Vector3 translation) { position = position + translation; }
		public void Rotate(Vector3 eulers) { localEuler = localEuler + eulers; }

		internal Transform Root() { Transform t = this; while (t.parentField != null) t = t.parentField; return t; }
		internal Vector3 WorldEuler() { return parentField == null ? localEuler : localEuler + parentField.WorldEuler(); }

		static float Div(float a, float b) { return b == 0 ? 0 : a / b; }
		static Vector3 RotZ(float degrees, Vector3 v)
		{
			if (degrees == 0) return v;
			double r = degrees * Math.PI / 180, c = Math.Cos(r), s = Math.Sin(r);
			return new Vector3((float)(v.x * c - v.y * s), (float)(v.x * s + v.y * c), v.z);
		}
		static Vector3 Wrap(Vector3 e) { return new Vector3(Mathf.Repeat(e.x, 360), Mathf.Repeat(e.y, 360), Mathf.Repeat(e.z, 360)); }
	}
}
