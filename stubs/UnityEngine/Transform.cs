// Part of the stand-in for the Unity engine: Transform (the hierarchy, local and world position, rotation, scale).
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>Position, rotation and scale of a GameObject, relative to its parent; holds the children in order.</summary>
	public class Transform : Component
	{
		internal Transform parentT;
		internal readonly List<Transform> children = new List<Transform>();
		Vector3 lp;
		Quaternion lr = Quaternion.identity;
		Vector3 ls = Vector3.one;

		public Vector3 localPosition { get { return lp; } set { lp = value; } }
		public Quaternion localRotation { get { return lr; } set { lr = value; } }
		public Vector3 localScale { get { return ls; } set { ls = value; } }

		public Vector3 position
		{
			get { return parentT is null ? lp : parentT.TransformPoint(lp); }
			set { lp = parentT is null ? value : parentT.InverseTransformPoint(value); }
		}
		public Quaternion rotation
		{
			get { return parentT is null ? lr : parentT.rotation * lr; }
			set { lr = parentT is null ? value : Quaternion.Inverse(parentT.rotation) * value; }
		}
		/// <summary>
		/// Multiplies the parents' scales axis by axis and ignores rotation in this stub. Unity
		/// builds lossyScale from the world matrix, so under a non-uniformly scaled parent a child
		/// turned 90 degrees gets its axes swapped there but not here.
		/// </summary>
		public Vector3 lossyScale { get { return parentT is null ? ls : Vector3.Scale(parentT.lossyScale, ls); } }

		public Transform parent { get { return parentT; } set { SetParent(value, true); } }
		public int childCount { get { return children.Count; } }

		public Transform GetChild(int index)
		{
			if (index < 0 || index >= children.Count) throw new UnityException("Transform child out of bounds");
			return children[index];
		}

		/// <summary>A child by name (Unity 5: direct children; "a/b" walks down).</summary>
		public Transform Find(string name)
		{
			Transform cur = this;
			foreach (string part in name.Split('/'))
			{
				if (part.Length == 0) continue;
				Transform next = null;
				foreach (Transform c in cur.children) if (c.go.name == part) { next = c; break; }
				if (next is null) return null;
				cur = next;
			}
			return cur;
		}
		public Transform FindChild(string name) { return Find(name); }

		public void SetParent(Transform p) { SetParent(p, true); }
		/// <summary>Moves under p (null = root); worldPositionStays keeps the world pose, else the local one.</summary>
		public void SetParent(Transform p, bool worldPositionStays)
		{
			if (ReferenceEquals(p, parentT)) return;
			if (p is not null && p.IsChildOf(this))
			{
				Debug.LogError("Cannot make " + name + " a child of its own descendant " + p.name);
				return;
			}
			Vector3 wp = position;
			Quaternion wr = rotation;
			Vector3 wsc = lossyScale;
			parentT?.children.Remove(this);
			parentT = p;
			p?.children.Add(this);
			if (worldPositionStays)
			{
				position = wp;
				rotation = wr;
				ls = p is null ? wsc : Div(wsc, p.lossyScale);
			}
			if (p is not null && p.go.isAsset && !go.isAsset) EngineHost.MarkAsset(go);
			EngineHost.RefreshActive(go);
		}
		public bool IsChildOf(Transform p)
		{
			for (Transform t = this; t is not null; t = t.parentT) if (ReferenceEquals(t, p)) return true;
			return false;
		}

		public Vector3 TransformPoint(Vector3 p)
		{
			Vector3 v = lp + lr * Vector3.Scale(ls, p);
			return parentT is null ? v : parentT.TransformPoint(v);
		}
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 v = parentT is null ? p : parentT.InverseTransformPoint(p);
			return Div(Quaternion.Inverse(lr) * (v - lp), ls);
		}

		internal void CopyLocal(Transform from) { lp = from.lp; lr = from.lr; ls = from.ls; }

		static Vector3 Div(Vector3 v, Vector3 s)
		{
			return new Vector3(s.x == 0f ? 0f : v.x / s.x, s.y == 0f ? 0f : v.y / s.y, s.z == 0f ? 0f : v.z / s.z);
		}
	}
}
