using UnityEngine;

public class SchrotWithTrail2 : MonoBehaviour {
	
	private float lTimer;
	private Vector3 previousPosition;
	private GameObject GUIHitAnzeiger;

    public int bulletSpeed=18000;   // sollte min 100m/sec sein, bei 0,01s Updaterate => min 1m je Durchlauf
    public GameObject SchrotTrail;
    
    public GameObject SchrotPos;

	public void Awake (){
    	// Seeds the previous position so the first Linecast runs from the spawn point.
    	previousPosition = SchrotPos.rigidbody.position;
    	GUIHitAnzeiger = GameObject.Find("GUIs");
    }


	public void Start (){
		
		lTimer = Time.time;
		
		SchrotPos.rigidbody.AddRelativeForce(0, bulletSpeed, 0);
	}

	public void FixedUpdate ()
	{
		
		// Hits are only scored while the current player's entry in reihenfolgeOpps is 0.
		if(Global.reihenfolgeOpps[Global.actualPlayer] == 0){
			RaycastHit hit;
			int zTaube;
		    // A Linecast from the last physics step to the current one catches targets that the
		    // fast pellet would pass between frames.
		    if (this.gameObject && Physics.Linecast (previousPosition, SchrotPos.rigidbody.position, out hit)) {

		    	if(hit.collider.gameObject.tag == "tag_obstacle"){     				// obstacle 
		    		(hit.collider.gameObject.GetComponent(typeof(ObstacleHit)) as ObstacleHit).isHit = true;
		    		Destroy(this.gameObject);
		    		
		    	}else if(hit.collider.gameObject.tag == "tag_taube") {				// Taube
		    		(hit.collider.gameObject.GetComponent(typeof(Taube)) as Taube).isHit = true;
					
		    		// Counts as a direct hit when the disc was hit first with one shot used, or
		    		// when it was not hit first with no shot used and two discs are in the air.
		    		if(((hit.collider.gameObject.GetComponent(typeof(Taube)) as Taube).hitFirst == true && Global.discsInAir == 1 && Global.amountOfShotsTemp == 1) ||
					 ((hit.collider.gameObject.GetComponent(typeof(Taube)) as Taube).hitFirst == true && Global.discsInAir == 2 && Global.amountOfShotsTemp == 1) ||
					 ((hit.collider.gameObject.GetComponent(typeof(Taube)) as Taube).hitFirst == false && Global.discsInAir == 2 && Global.amountOfShotsTemp == 0)){      // direct hit
						zTaube =(hit.collider.gameObject.GetComponent(typeof(Taube)) as Taube).number;
						// Each player has 26 slots: indices 0..24 hold per-disc quality and index
						// 25 holds the running total. A direct hit sets 5 and adds it to the
						// total, and only if the disc has not already been scored, so a later
						// pellet or shot cannot score it again.
						if(Global.discHitQuality[zTaube+Global.actualPlayer*26] == 0){
							Global.discHitQuality[zTaube+Global.actualPlayer*26] = 5;
							Global.discHitQuality[25+Global.actualPlayer*26] += Global.discHitQuality[zTaube+Global.actualPlayer*26];
							(GUIHitAnzeiger.GetComponent(typeof(TrefferAnzeige)) as TrefferAnzeige).Draw(zTaube,2,Global.discHitQuality[25+Global.actualPlayer*26]);
						}
					}else{                       // smesh hit
						zTaube = (hit.collider.gameObject.GetComponent(typeof(Taube)) as Taube).number;
						// A smash hit scores 2, and only if the disc has not already been scored,
						// so a later pellet cannot overwrite a direct hit.
						if(Global.discHitQuality[zTaube+Global.actualPlayer*26] == 0){
							Global.discHitQuality[zTaube+Global.actualPlayer*26] = 2;
							Global.discHitQuality[25+Global.actualPlayer*26] += Global.discHitQuality[zTaube+Global.actualPlayer*26];
							(GUIHitAnzeiger.GetComponent(typeof(TrefferAnzeige)) as TrefferAnzeige).Draw(zTaube,3,Global.discHitQuality[25+Global.actualPlayer*26]);
						}
					}

		    		Destroy(this.gameObject);
		    	}
		    }
		}
	    // Updated on every step, even when scoring is skipped, so the next Linecast does not span
	    // a long gap.
	    previousPosition = SchrotPos.rigidbody.position;
	}
	
	
	public void Update (){
		
		
		// Same 2-second lifetime as Schrot; the trail is kept on the pellet until then.
		if(Time.time-lTimer >= 2){
			Destroy(this.gameObject);
		}else{
			if(SchrotTrail) SchrotTrail.transform.position = SchrotPos.transform.position;
		}
	}
}
