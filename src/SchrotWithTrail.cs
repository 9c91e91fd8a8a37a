using UnityEngine;

// Instanz als Schrotkugel
// Verwendung: Kollider Scholi
// siehe auch SchrotMesh und SchrotCollider
[System.Serializable]
public class SchrotWithTrail : MonoBehaviour {
	
	private float lTimer;
	// Power to the player
	public int bulletSpeed = 18000;
	// collider expand speed
	public float expandSpeed = 1.2f;
	// collider expand min size
	public float expandMin = 0.2f;
	// collider expand max size
	public float expandMax = 4.0f;
	// trail travel speed
	public float expandTrailSpeed = 1.2f;
	// Lenght of Mesh
	public float lengthSchrot = 5.0f;
	public GameObject SchrotTrail;
	public GameObject SchrotCollider;

	void Awake () {
	}
	
	void Start () {
		lTimer = Time.time;
		//add Kraft
		SchrotCollider.rigidbody.AddRelativeForce(0, bulletSpeed, 0);
		//init size
		SchrotCollider.transform.localScale = new Vector3(expandMin,lengthSchrot,expandMin);
	}
	
	void Update () {
	
		SchrotTrail.transform.position = SchrotCollider.transform.position;

		
		// Same spread as the mesh variant: 0.2 grows to 2.6 after 2 s with the defaults, capped at
		// expandMax.
		float newSize = expandMin + (Time.time - lTimer) * expandSpeed;
		if(newSize > expandMax)
			newSize = expandMax;
		SchrotCollider.transform.localScale = new Vector3(newSize,lengthSchrot,newSize);

		// The trail object is destroyed together with this object after two seconds.
		if(Time.time - lTimer >= 2)
			Destroy(gameObject);
	}
	
	void Main () {
		
	}
	
}
