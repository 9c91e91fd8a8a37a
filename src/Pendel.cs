/*
 * Rocks the object around its local z axis. The phase advances by speed radians per second and
 * wraps at 2π, and sin(f)/range goes into the rotation's z, so with range 6 it stays between -1/6
 * and 1/6.
 */
using System;

using UnityEngine;

[System.Serializable]
public class Pendel : MonoBehaviour
{
	public float speed = 1f;
	public float range = 6f;
	private float f;

	public virtual void Update ()
	{
		f += Time.deltaTime * speed;
		if(f > Mathf.PI*2) f -= Mathf.PI*2;

		Quaternion rot = transform.localRotation;
		rot.z = Mathf.Sin(f) / range;
		transform.localRotation = rot;
	}
}
