// Stand-in for the Unity engine (3.x-era API): cameras (projection, view matrix, screen rays, what they see).
using System.Collections.Generic;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float fieldOfView = 60f, nearClipPlane = 0.3f, farClipPlane = 1000f, orthographicSize = 5f;
		public bool orthographic;
		public Rect rect = new Rect(0f, 0f, 1f, 1f);	// the part of the screen it draws to (0..1)
		float aspectSet = -1f;
		bool projSet;
		Matrix4x4 projSetValue;

		// the first enabled camera tagged MainCamera on a live object
		public static Camera main
		{
			get { foreach (Camera c in allCameras) if (c.gameObject.tag == "MainCamera") return c; return null; }
		}
		// the enabled cameras on live objects
		public static Camera[] allCameras
		{
			get {
				List<Camera> l = new List<Camera>();
				foreach (Camera c in Physics.Live<Camera>()) if (c.enabled) l.Add(c);
				return l.ToArray();
			}
		}

		// width / height of its part of the screen, until set
		public float aspect
		{
			get {
				if (aspectSet > 0f) return aspectSet;
				float w = Screen.width * rect.width, h = Screen.height * rect.height;
				return w > 0f && h > 0f ? w / h : 1f;
			}
			set { aspectSet = value; }
		}

		// from fov (or orthographicSize), aspect, near and far in the OpenGL convention; a set value is kept
		public Matrix4x4 projectionMatrix
		{
			get {
				if (projSet) return projSetValue;
				float a = aspect;
				if (!orthographic) return Matrix4x4.Perspective(fieldOfView, a, nearClipPlane, farClipPlane);
				float h = orthographicSize, w = h * a;
				return Matrix4x4.Ortho(-w, w, -h, h, nearClipPlane, farClipPlane);
			}
			set { projSetValue = value; projSet = true; }
		}

		// world -> camera space: the inverse of the transform's pose, with z flipped (the camera looks down -z)
		public Matrix4x4 worldToCameraMatrix
		{
			get {
				Matrix4x4 flip = Matrix4x4.identity;
				flip.m22 = -1f;
				return flip * Matrix4x4.TRS(transform.position, transform.rotation, Vector3.one).inverse;
			}
		}

		// the world point lies inside its view volume (frustum, or box when orthographic)
		internal bool Sees(Vector3 p)
		{
			Vector4 v = projectionMatrix * worldToCameraMatrix * new Vector4(p.x, p.y, p.z, 1f);
			return v.w > 0f && Mathf.Abs(v.x) <= v.w && Mathf.Abs(v.y) <= v.w && Mathf.Abs(v.z) <= v.w;
		}

		// a screen point (pixels, y up) -> the ray from the near plane through it
		public Ray ScreenPointToRay(Vector3 position)
		{
			float px = rect.x * Screen.width, py = rect.y * Screen.height, pw = rect.width * Screen.width, ph = rect.height * Screen.height;
			float x = pw != 0f ? 2f * (position.x - px) / pw - 1f : 0f, y = ph != 0f ? 2f * (position.y - py) / ph - 1f : 0f;
			Matrix4x4 inv = (projectionMatrix * worldToCameraMatrix).inverse;
			Vector3 near = inv.MultiplyPoint(new Vector3(x, y, -1f)), far = inv.MultiplyPoint(new Vector3(x, y, 1f));
			return new Ray(near, far - near);
		}
	}
}
