using UnityEngine;

/// <summary>
/// Turns the object with the mouse: yaw rotationX, pitch rotationY (up is positive) plus the
/// recoil smoothY, which Player adds after a shot and which fades back to 0.
/// </summary>
[System.Serializable]
public class MouseLook : MonoBehaviour
{
	public float sensitivityX = 5;
	public float sensitivityY = 5;
	public float minimumY = -60;
	public float maximumY = 60;

	// Degrees.
	public float rotationX;
	public float rotationY;
	public float smoothY;

	public virtual void Update()
	{
		rotationX += Input.GetAxis("Mouse X") * sensitivityX;
		rotationY += Input.GetAxis("Mouse Y") * sensitivityY;
		if (rotationY < minimumY) rotationY = minimumY;
		if (rotationY > maximumY) rotationY = maximumY;

		// The recoil loses 6/s of itself, about half in 0.12 s.
		float fade = Time.deltaTime * 6;
		if (fade > 1) fade = 1;
		smoothY -= smoothY * fade;
		if (Mathf.Abs(smoothY) < 0.01f) smoothY = 0;

		// A positive pitch looks up, which is a negative angle about the x axis.
		transform.eulerAngles = new Vector3(-(rotationY + smoothY), rotationX, 0);
	}

	public virtual void Main() {}
}
