using UnityEngine;

/// <summary>
/// Destroy me.
/// </summary>
[System.Serializable]
public class DestroyMe : MonoBehaviour {
	
	
	void Update () {
		
	}
	
	void Main () {
		
	}
	
}
