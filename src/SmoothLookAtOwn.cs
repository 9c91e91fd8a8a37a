/*
 * Turns this object toward target in each LateUpdate, slerping with a damping value that ramps up
 * from startDamping to endDamping, or back down while fadeOut is set. When the ramp reaches
 * endDamping and removeSmooth is on, it switches to a plain LookAt; ResetDamping restores the
 * starting state.
 */
using UnityEngine;

public class SmoothLookAtOwn : MonoBehaviour {
	public Transform target;
	
	public float endDamping = 20;
	public float startDamping = 0;
	public float IncDamping = 3;
	public float IncDampingPotenz = 5;   // 3 x 5
	public float DecDampingPotenz = 2;
	
	private float actualDamping;
	
	public bool smooth = true;
	private bool smoothBAK = true;
	public bool removeSmooth = true;
	public bool fadeOut = false;

	public void LateUpdate(){
	    if(target){
	        if (smooth)
	        {
	            // Look at and dampen the rotation
	            Quaternion rotation = Quaternion.LookRotation(target.position - transform.position);
	            transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * actualDamping);
	        }
	        else
	        {
	            // Just look at
	            transform.LookAt(target);
	        }
	        
	        if(fadeOut == true){
		        if(actualDamping > startDamping){
					// Fades at IncDamping raised to DecDampingPotenz per second; with the defaults
					// that is 9, so going from 20 back to 0 takes about 2.2 s.
					actualDamping -= Time.deltaTime*Mathf.Pow(IncDamping, DecDampingPotenz);
					if(actualDamping <= startDamping) actualDamping = startDamping;
				}
	        }else{
		        if(actualDamping < endDamping){
					// With the defaults the ramp rate is 3 to the power 5 = 243 per second, so
					// damping climbs from 0 to 20 in about 0.08 s.
					actualDamping += Time.deltaTime*Mathf.Pow(IncDamping, IncDampingPotenz);
					if(actualDamping >= endDamping){
						actualDamping = endDamping;
						if(removeSmooth == true) smooth = false;
					}
				}
	        
	        }
	    }
	}
	
	public void Start(){
		if(rigidbody) rigidbody.freezeRotation = true;
		
		// Keeps the inspector value of smooth so ResetDamping can restore it after the ramp turns
		// it off.
		smoothBAK = smooth;
		ResetDamping();
	}
	
	public void ResetDamping(){
		actualDamping = startDamping;
		smooth = smoothBAK;
		fadeOut = false;
	}
}
