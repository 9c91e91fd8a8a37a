/*
 * Moves this object to the PlayerPos position every frame.
 */
using UnityEngine;

public class Snow : MonoBehaviour
{
	public Transform PlayerPos;

	public void Update ()
	{
		transform.position = PlayerPos.position;
	}
}
