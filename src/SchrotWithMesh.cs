using UnityEngine;

// Instanz als Schrotkugel
// Verwendung: Kollider Scholi
// siehe auch SchrotTrail und SchrotCollider
[System.Serializable]
public class SchrotWithMesh : MonoBehaviour {

	private float lTimer;
	// Power to the player
	public int bulletSpeed = 18000;
	// collider expand speed
	public float expandSpeed = 1.2f;
	// collider expand min size
	public float expandMin = 0.2f;
	// collider expand max size
	public float expandMax = 4.0f;
	// mesh expand speed
	public float expandMeshSpeed = 1.2f;
	// mesh expand min size
	public float expandMeshMin = 0.2f;
	// mesh expand max size
	public float expandMeshMax = 4.0f;
	// Lenght of Mesh x 
	public float lengthSchrot = 5.0f;
	public GameObject SchrotMesh;
	public GameObject SchrotCollider;

	void Awake () {
	}
	
	void Start () {
		lTimer = Time.time;
		//add Kraft to Collider
		SchrotCollider.rigidbody.AddRelativeForce(0,bulletSpeed,0);
		//init Mesh size and position
		SchrotCollider.transform.localScale = new Vector3(expandMin,lengthSchrot,expandMin);
		SchrotMesh.transform.localScale = new Vector3(expandMeshMin,expandMeshMin,expandMeshMin);
	}
	
	void Update () {
	
		// The mesh follows the collider every frame, because only the collider gets the physics
		// force.
		SchrotMesh.transform.position = SchrotCollider.transform.position;

		// Collider width grows linearly from expandMin and is capped at expandMax. With the
		// defaults, 0.2 + 2 s * 1.2 = 2.6, so the 4.0 cap is never reached within the 2-second
		// life.
		float newSize = expandMin + (Time.time - lTimer) * expandSpeed;
		if(newSize > expandMax)
			newSize = expandMax;
		SchrotCollider.transform.localScale = new Vector3(newSize,lengthSchrot,newSize);
		
		newSize = expandMeshMin + (Time.time - lTimer) * expandMeshSpeed;
		if(newSize > expandMeshMax)
			newSize = expandMeshMax;
		SchrotMesh.transform.localScale = new Vector3(newSize,newSize,newSize);

		// The whole pellet, with mesh and collider, is removed two seconds after Start.
		if(Time.time - lTimer >= 2)
			Destroy(gameObject);
	}
	
		
	void Main () {
		
	}
	
}
