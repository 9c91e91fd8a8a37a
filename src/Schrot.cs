/*
 * Pushes a pellet collider once along its local Y axis, then widens its X and Z scale from
 * expandMin at expandSpeed per second up to expandMax, keeping Y at lengthSchrot. The object is
 * destroyed two seconds after Start.
 */
using UnityEngine;

public class Schrot : MonoBehaviour {
	
	private float lTimer;

    public int bulletSpeed=18000;   // sollte min 100m/sec sein, bei 0,01s Updaterate => min 1m je Durchlauf
    public float expandSpeed = 1.2f;
    public float expandMin = 0.2f;
    public float expandMax = 4f;
    public float expandMeshSpeed = 1.2f;
    public float expandMeshMin = 0.2f;
    public float expandMeshMax = 4f;
    public float lengthSchrot = 5f;

    public GameObject SchrotCollider;


	
    public void Awake (){
    	
    }


	public void Start (){
		
		lTimer = Time.time;
		
		SchrotCollider.rigidbody.AddRelativeForce(0, bulletSpeed, 0);
        SchrotCollider.transform.localScale = new Vector3(expandMin, lengthSchrot, expandMin);
	}

	
	
	public void Update (){
		float lExpand;
		
		// With the defaults, after 2 s this gives 0.2 + 2 × 1.2 = 2.6, still under the cap of 4.
		lExpand = expandMin + (Time.time-lTimer)*expandSpeed;
		if (lExpand <= expandMax){
	        SchrotCollider.transform.localScale = new Vector3(lExpand, lengthSchrot, lExpand);
		}else{
	        SchrotCollider.transform.localScale = new Vector3(expandMax, lengthSchrot, expandMax);
		}
		
		if(Time.time-lTimer >= 2) Destroy(this.gameObject);
	}
}
