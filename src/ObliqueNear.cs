/*
 * Before each cull, swaps the camera's projection for an oblique one whose near clip plane is the
 * world-horizontal plane through plane's position, facing down.
 */
using System;
using UnityEngine;

[Serializable]
public class ObliqueNear : MonoBehaviour
{
	public Transform plane;

	public virtual Matrix4x4 CalculateObliqueMatrix(Matrix4x4 projection, Vector4 clipPlane)
	{
		// Scales the plane by 2 over its dot with the back-projected clip-space corner chosen by
		// its signs; the writes below store that minus row four into row three (column-major
		// indices 2, 6, 10, 14).
		Vector4 vector = projection.inverse * new Vector4(Mathf.Sign(clipPlane.x), Mathf.Sign(clipPlane.y), 1f, 1f);
		Vector4 vector2 = clipPlane * (2f / Vector4.Dot(clipPlane, vector));
		projection[2] = vector2.x - projection[3];
		projection[6] = vector2.y - projection[7];
		projection[10] = vector2.z - projection[11];
		projection[14] = vector2.w - projection[15];
		return projection;
	}

	public virtual void OnPreCull()
	{
		Matrix4x4 projection = GetComponent<Camera>().projectionMatrix;
		Matrix4x4 worldToCameraMatrix = GetComponent<Camera>().worldToCameraMatrix;
		Vector3 vector = worldToCameraMatrix.MultiplyPoint(plane.position);
		Vector3 vector3 = worldToCameraMatrix.MultiplyVector(-Vector3.up);
		vector3.Normalize();
		Vector4 vector5 = vector3;
		vector5.w = -Vector3.Dot(vector3, vector);
		GetComponent<Camera>().projectionMatrix = CalculateObliqueMatrix(projection, vector5);
	}

	public virtual void Main()
	{
	}
}
