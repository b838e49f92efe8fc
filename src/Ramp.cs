/*
 * Adds one RampsJumpedScore point when the player enters the ramp trigger; counted then blocks
 * further points for 3 seconds.
 */
using UnityEngine;

public class Ramp : MonoBehaviour {
	private bool counted;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter(Collider other){
		if (other.CompareTag ("Player") && !counted) {
			FindObjectOfType<InGameScoring>().RampsJumpedScore++;
			counted = true;
			Invoke ("disableCounted", 3f);
		}
	}

	public void disableCounted(){
		counted = false;
	}
}
