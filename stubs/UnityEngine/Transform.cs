// Stand-in for the Unity engine (3.x-era API): transforms. The pose is kept local (to the parent); the world pose follows the parents.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component
	{
		Vector3 lp, ls = Vector3.one;
		Quaternion lr = Quaternion.identity;
		Transform par;
		internal readonly List<Transform> kids = new List<Transform>();

		internal Transform() { }

		public Vector3 localPosition { get { return lp; } set { lp = value; } }
		public Quaternion localRotation { get { return lr; } set { lr = value.Normalized(); } }
		public Vector3 localScale { get { return ls; } set { ls = value; } }

		public Matrix4x4 localToWorldMatrix
		{
			get {
				Matrix4x4 m = Matrix4x4.TRS(lp, lr, ls);
				return par == null ? m : par.localToWorldMatrix * m;
			}
		}
		public Matrix4x4 worldToLocalMatrix { get { return localToWorldMatrix.inverse; } }

		public Vector3 position
		{
			get { return par == null ? lp : par.localToWorldMatrix.MultiplyPoint3x4(lp); }
			set { lp = par == null ? value : par.worldToLocalMatrix.MultiplyPoint3x4(value); }
		}
		public Quaternion rotation
		{
			get { return par == null ? lr : par.rotation * lr; }
			set { lr = (par == null ? value : Quaternion.Inverse(par.rotation) * value.Normalized()).Normalized(); }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		// the world scale, ignoring any skew from rotated, unevenly scaled parents
		public Vector3 lossyScale { get { return par == null ? ls : Vector3.Scale(par.lossyScale, ls); } }

		public Vector3 forward { get { return rotation * Vector3.forward; } set { rotation = Quaternion.LookRotation(value); } }
		public Vector3 up { get { return rotation * Vector3.up; } }

		// setting the parent keeps the world position, rotation and (as far as it can) scale
		public Transform parent
		{
			get { return par; }
			set {
				Transform p = value;
				if (p != null && p.destroyed) p = null;
				if (ReferenceEquals(p, par)) return;
				for (Transform a = p; a != null; a = a.par)
					if (ReferenceEquals(a, this)) { Engine.LogError("Transform.parent: a transform cannot be the child of its own child"); return; }
				Vector3 wp = position, ws = lossyScale;
				Quaternion wr = rotation;
				SetParentRaw(p);
				position = wp; rotation = wr;
				Vector3 s = p != null ? p.lossyScale : Vector3.one;
				ls = new Vector3(s.x != 0f ? ws.x / s.x : ws.x, s.y != 0f ? ws.y / s.y : ws.y, s.z != 0f ? ws.z / s.z : ws.z);
				Engine.Refresh(go, true);
			}
		}
		internal void SetParentRaw(Transform p)
		{
			if (par != null) par.kids.Remove(this);
			par = p;
			if (p != null) p.kids.Add(this);
		}
		public Transform root { get { Transform t = this; while (t.par != null) t = t.par; return t; } }

		// the child of that name ("a/b": the child b of the child a), or null
		public Transform Find(string name)
		{
			Transform t = this;
			foreach (string part in name.Split('/')) {
				if (part.Length == 0) continue;
				Transform next = null;
				foreach (Transform k in t.kids) if (k.name == part) { next = k; break; }
				if (next == null) return null;
				t = next;
			}
			return t;
		}

		public void LookAt(Transform target) { LookAt(target.position, Vector3.up); }
		public void LookAt(Vector3 worldPosition, Vector3 worldUp)
		{
			Vector3 d = worldPosition - position;
			if (d.sqrMagnitude > 1e-12f) rotation = Quaternion.LookRotation(d, worldUp);
		}


	}
}
