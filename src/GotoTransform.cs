using UnityEngine;

/// <summary>
/// Walks the object to GotoHere on the ground plane, keeping its height, turned toward AimtoHere.
/// On arrival it stands at the station and disables itself; Player waits for that.
/// </summary>
[System.Serializable]
public class GotoTransform : MonoBehaviour
{
	public Transform GotoHere;
	public Transform AimtoHere;
	// Walking speed in metres per second.
	public float speed = 4;

	private bool oWalking;
	private Vector3 walkTo;

	/// <summary>
	/// Forgets a walk in progress; the next walk starts from GotoHere as it is then.
	/// </summary>
	public virtual void Reset()
	{
		oWalking = false;
	}

	public virtual void Update()
	{
		if (!GotoHere)
		{
			enabled = false;
			return;
		}
		if (!oWalking)
		{
			oWalking = true;
			walkTo = GotoHere.position;
		}

		Vector3 pos = transform.position;
		Vector3 goal = new Vector3(walkTo.x, pos.y, walkTo.z);
		float step = speed * Time.deltaTime;
		bool arrived = Vector3.Distance(pos, goal) <= step;
		if (arrived) pos = goal;
		else pos = pos + (goal - pos).normalized * step;
		transform.position = pos;

		// Turn toward the aim point, level (yaw only).
		if (AimtoHere)
		{
			Vector3 look = AimtoHere.position - pos;
			look.y = 0;
			if (look.magnitude > 0.001f) transform.rotation = Quaternion.LookRotation(look);
		}

		if (arrived)
		{
			oWalking = false;
			enabled = false;
		}
	}

	public virtual void Main() {}
}
