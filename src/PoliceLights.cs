/*
 * Pulses two lens flares against each other with iTween: a ping-pong value from 0 to valueTo over
 * inTime raises mat1's red while lowering mat2's blue.
 */
using UnityEngine;

public class PoliceLights : MonoBehaviour {

	public LensFlare mat1;
	public LensFlare mat2;

	public float valueTo = 1f;
	public float inTime = .2f;
	// Use this for initialization
	void Start () {
		goZeroToOne ();
	}
	
	// Update is called once per frame
	void Update () {

	}

	public void goZeroToOne() {
		iTween.ValueTo(gameObject, iTween.Hash("from", 0, "to", valueTo, "time", inTime, "onupdate", "valuetoupdate", "looptype", iTween.LoopType.pingPong));
	}

	public void valuetoupdate(float value) {
		mat1.color = new Color (value, 0, 0);
		mat2.color = new Color (0, 0, 1 - value);

	}

}
