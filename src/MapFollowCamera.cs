/*
 * Each frame, keeps this object over the Player-tagged object, copying its x and z while keeping
 * its own height.
 */
using UnityEngine;

public class MapFollowCamera : MonoBehaviour {
	Transform playerObj;
	public Camera thisCamera;
	
	void Start() {
		
	}
	
	void LateUpdate() {
		if (!playerObj) {
			playerObj = GameObject.FindWithTag("Player").transform;
		} else {
			transform.position = new Vector3(playerObj.position.x, transform.position.y, playerObj.position.z);
		}
	}
}
