// Stand-in for the Unity engine (3.x-era API): rigid bodies, constant forces, box colliders and line casts.
using System.Collections.Generic;

namespace UnityEngine
{
	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
		public float distance;
	}

	public class Collider : Component
	{
		public bool enabled = true;
		// entry distance along (origin, dir) within maxDist, or -1; dir is a unit vector in world space
		internal virtual float Enter(Vector3 origin, Vector3 dir, float maxDist) { return -1f; }
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = new Vector3(1f, 1f, 1f);
		internal override float Enter(Vector3 origin, Vector3 dir, float maxDist)
		{
			// in the box's local space (turned and scaled with its transform) the map is affine, so the
			// line parameter stays in world units
			Matrix4x4 w2l = transform.worldToLocalMatrix;
			if (w2l.m33 == 0f) return -1f;	// a box scaled to nothing
			Vector3 o = w2l.MultiplyPoint3x4(origin), e = w2l.MultiplyVector(dir);
			float[] p = { o.x, o.y, o.z }, d = { e.x, e.y, e.z };
			float[] h = { Mathf.Abs(size.x) / 2f, Mathf.Abs(size.y) / 2f, Mathf.Abs(size.z) / 2f };
			bool inside = true;
			for (int i = 0; i < 3; i++) if (p[i] < -h[i] || p[i] > h[i]) inside = false;
			if (inside) return -1f;		// a line that starts inside does not hit this box
			float tin = 0f, tout = maxDist;
			for (int i = 0; i < 3; i++) {
				if (d[i] == 0f) { if (p[i] < -h[i] || p[i] > h[i]) return -1f; continue; }
				float t1 = (-h[i] - p[i]) / d[i], t2 = (h[i] - p[i]) / d[i];
				if (t1 > t2) { float s = t1; t1 = t2; t2 = s; }
				if (t1 > tin) tin = t1;
				if (t2 < tout) tout = t2;
				if (tin > tout) return -1f;
			}
			return tin;
		}
	}

	public class Rigidbody : Component
	{
		public float mass = 1f;
		public bool useGravity = true, isKinematic, freezeRotation;
		public Vector3 velocity, angularVelocity;	// angular: radians per second, world axes
		Vector3 force, torque;						// world, applied at the next physics step
		protected internal override void OnCopied() { force = torque = Vector3.zero; }
		public Vector3 position { get { return transform.position; } set { transform.position = value; } }
		public void AddRelativeForce(Vector3 f) { force = force + transform.rotation * f; }
		public void AddRelativeForce(float x, float y, float z) { AddRelativeForce(new Vector3(x, y, z)); }
		public void AddRelativeTorque(Vector3 t) { torque = torque + transform.rotation * t; }
		public void AddRelativeTorque(float x, float y, float z) { AddRelativeTorque(new Vector3(x, y, z)); }

		internal void Integrate(float dt)
		{
			Vector3 f = force, t = torque;
			force = torque = Vector3.zero;
			if (isKinematic) return;
			foreach (Component c in gameObject.GetComponents(typeof(ConstantForce))) {
				ConstantForce cf = (ConstantForce)c;
				if (cf != null && cf.enabled) f = f + cf.force;
			}
			float m = mass > 0f ? mass : 1f;
			velocity = velocity + f * (dt / m);
			if (useGravity) velocity = velocity + Physics.gravity * dt;
			transform.position = transform.position + velocity * dt;
			if (freezeRotation) { angularVelocity = Vector3.zero; return; }
			angularVelocity = angularVelocity + t * (dt / m);
			float a = angularVelocity.magnitude * dt * Mathf.Rad2Deg;
			if (a > 0f) transform.rotation = Quaternion.AngleAxis(a, angularVelocity) * transform.rotation;
		}
	}

	public class ConstantForce : Behaviour
	{
		public Vector3 force;	// world force added at every physics step
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);

		public static void ResetState() { gravity = new Vector3(0f, -9.81f, 0f); }

		// the components of type T on live objects (active, not destroyed, not prefabs)
		internal static IEnumerable<T> Live<T>() where T : Component
		{
			foreach (GameObject go in Engine.Objects) {
				if (!GameObject.IsLive(go)) continue;
				foreach (Component c in go.GetComponents(typeof(T))) yield return (T)c;
			}
		}

		// one physics step: every rigid body on a live object
		internal static void Step(float dt)
		{
			foreach (Rigidbody rb in Live<Rigidbody>()) if (rb != null) rb.Integrate(dt);
		}

		public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hit)
		{
			float len = Vector3.Distance(start, end);
			if (len <= 0f) { hit = new RaycastHit(); return false; }
			return Cast(start, (end - start) * (1f / len), len, out hit);
		}
		public static bool Raycast(Ray ray, out RaycastHit hit) { return Raycast(ray, out hit, Mathf.Infinity); }
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance)
		{
			Vector3 d = ray.direction.normalized;
			if (d == Vector3.zero) { hit = new RaycastHit(); return false; }
			return Cast(ray.origin, d, distance, out hit);
		}

		// the nearest enabled collider of a live object that the line enters
		static bool Cast(Vector3 origin, Vector3 dir, float maxDist, out RaycastHit hit)
		{
			hit = new RaycastHit();
			float best = float.PositiveInfinity;
			foreach (Collider c in Live<Collider>()) {
				if (c == null || !c.enabled) continue;
				float t = c.Enter(origin, dir, maxDist);
				if (t >= 0f && t <= maxDist && t < best) { best = t; hit.collider = c; }
			}
			if (hit.collider == null) return false;
			hit.distance = best; hit.point = origin + dir * best;
			return true;
		}
	}
}
